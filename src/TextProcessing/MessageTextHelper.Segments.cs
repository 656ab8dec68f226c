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
        string ReplaceText(StringBuilder builder, string oldValue, string newValue) {
            builder.Replace(oldValue, newValue);
            return builder.ToString();
        }

        public string TakeFirstSegment(string text) {

            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    string[] parts = text.Split(mimeMarkers, StringSplitOptions.RemoveEmptyEntries);
                    // Text made only of separators leaves the array empty, and gives "".
                    text = parts.Length > 0 ? parts[0] : "";
                }
            }
            catch { }
            return text;
        }

        /// <summary>
        /// Returns the part that follows the marker, up to the next part marker. Text without
        /// the marker is cut at the first part marker.
        /// </summary>
        public string TextAfterMarker(string text, string marker) {
            int start = string.IsNullOrEmpty(text) ? -1 : text.IndexOf(marker);
            return TakeFirstSegment(start < 0 ? text : text.Substring(start + marker.Length));
        }

    }
}
