using System;
using System.Threading;
using System.Windows.Forms;

namespace WelraVia
{
    /// <summary>
    /// Runs a splash form with its own message loop on its own thread, so it stays up while the
    /// main thread is busy building the main window.
    /// </summary>
    public static class Splasher
    {
        static Form splashForm;
        static readonly ManualResetEvent shown = new ManualResetEvent(false);

        public static void Show(Type splashFormType)
        {
            if (splashForm != null)
                return;
            Thread thread = new Thread(() =>
            {
                splashForm = (Form)Activator.CreateInstance(splashFormType);
                splashForm.Shown += (s, e) => shown.Set();
                Application.Run(splashForm);
                shown.Set();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            shown.WaitOne();
        }

        public static string Status
        {
            set
            {
                Form form = splashForm;
                if (form is ISplashForm splash && form.IsHandleCreated)
                    form.Invoke(new Action(() => splash.SetStatusInfo(value)));
            }
        }

        public static void Close()
        {
            Form form = splashForm;
            splashForm = null;
            if (form != null && form.IsHandleCreated)
                form.Invoke(new Action(form.Close));
        }
    }
}
