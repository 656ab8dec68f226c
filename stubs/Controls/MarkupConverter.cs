// Stands in for the RTF-to-HTML converter (namespace MarkupConverter); RtfPipe does the conversion.
namespace MarkupConverter
{
    public class MarkupConverter1
    {
        public string ConvertRtfToHtml(string rtfText) => RtfPipe.Rtf.ToHtml(rtfText);
    }
}
