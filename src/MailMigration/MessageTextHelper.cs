using System;
using System.Collections.Generic;
using System.Text;

namespace WDEj9QdHhIMZ0GDGfU {
    /// <summary>
    /// The text helpers of eLndiNJBd9ymHPHRLK, kept in their own file.
    /// </summary>
    partial class eLndiNJBd9ymHPHRLK {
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
                    string[] o = e.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                    // Text made only of separators leaves the array empty, so indexing throws and
                    // the catch returns the input unchanged.
                    e = o[0];
                }
            }
            catch { }
            return e;
        }

    }
}
