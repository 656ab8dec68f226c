using System;
using System.Collections.Generic;
using System.Text;

namespace TextProcessing {
    /// <summary>
    /// The part-marker helpers of MessageTextHelper.
    /// </summary>
    partial class MessageTextHelper {
        string[] separators;
        List<string> items;

        /// <summary>
        /// Changes the caller's builder in place, then returns its whole text.
        /// </summary>
        string ReplaceText(StringBuilder e, string o, string x) {
            e.Replace(o, x);
            return e.ToString();
        }

        public string TakeFirstSegment(string e) {

            try
            {
                if (!string.IsNullOrEmpty(e))
                {
                    string[] o = e.Split(mimeMarkers, StringSplitOptions.RemoveEmptyEntries);
                    // Text made only of separators leaves the array empty, and gives "".
                    e = o.Length > 0 ? o[0] : "";
                }
            }
            catch { }
            return e;
        }

        /// <summary>
        /// Returns the part that follows the marker o, up to the next part marker. Text without
        /// the marker is cut at the first part marker.
        /// </summary>
        public string TextAfterMarker(string e, string o) {
            int start = string.IsNullOrEmpty(e) ? -1 : e.IndexOf(o);
            return TakeFirstSegment(start < 0 ? e : e.Substring(start + o.Length));
        }

    }
}
