/*
 * Defines a one-method contract for passing new status text to a splash form.
 */
namespace WelraVia
{
    public interface ISplashForm
    {
        void SetStatusInfo(string NewStatusInfo);
    }
}
