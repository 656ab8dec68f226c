using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Data.SqlTypes;
using System.Text;
using System.Linq;
namespace WelraVia
{
    public partial class SaveData : Form
    {
        /// <summary>
        /// Each pattern strips a whole element with its content before the lone-tag patterns below
        /// run. Lone-tag patterns such as the object and blockquote ones must stay after their paired
        /// versions, or the opening tag would go first and its content would be left behind. A null
        /// source throws here.
        /// </summary>
        public static string ConvertHtmlToText(string source)
        {
            // Line breaks become newlines before any tag stripping, so they survive as plain-text
            // breaks.
            string result = source.Replace("<br>", "\n");
            result = result.Replace("<BR>", "\n");
            result = result.Replace("<li>", string.Empty);

            // The '.' character does not match a newline, so (.|\n) and [\s\S] let a block span
            // several lines. The opening-tag parts like <script.*?> still have to sit on one line.
            result = System.Text.RegularExpressions.Regex.Replace(result, "<style>(.|\n)*?</style>", "");
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<xml>(.|\n)*?</xml>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<head>([\s\S]*?)<\/head>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<script.*?>([\s\S]*?)<\/script>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<script.*?\/>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<link>([\s\S]*?)<\/link>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<object.*?>([\s\S]*?)<\/object>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<object.*?>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<title.*?>([\s\S]*?)<\/title>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<comment>([\s\S]*?)<\/comment>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<!--([\s\S]*?)-->", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<w:wrapper.*?>([\s\S]*?)<\/w:wrapper>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<META.*?>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<meta.*?>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<noscript.*?>([\s\S]*?)<\/noscript>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<blockquote>([\s\S]*?)<\/blockquote>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<blockquote>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<iframe>([\s\S]*?)<\/iframe>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<script.*?>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<noscript.*?>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Runs of two or more spaces are collapsed to one. "a  b" becomes "a b".
            result = System.Text.RegularExpressions.Regex.Replace(result, @" {2,}", " ", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // This drops any '&' followed by one to six characters and a ';'. For example, "&amp;"
            // and "&nbsp;" both vanish, along with the text between a stray '&' and a nearby ';'.
            result = System.Text.RegularExpressions.Regex.Replace(result, @"&.{1,6};", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            string nbspRun = "&nbsp;";
            string nbspCodeRun = "&#160;";
            // Each pass widens the searched run by one more entity. Pass i looks for i+1 repeated
            // "&nbsp;" or "&#160;" entities.
            for (int i = 0; i < result.Length; i++)
            {
                result = result.Replace(nbspRun, " ");
                result = result.Replace(nbspCodeRun, "");
                nbspRun += "&nbsp;";
                nbspCodeRun += "&#160;";
            }
            return result;

        }
        /// <summary>
        /// Keeps only ASCII letters, digits, '_' and '.'. For example, "my file-1.pst" becomes
        /// "myfile1.pst".
        /// </summary>
        public string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, @"[^a-zA-Z0-9_.]+", "", RegexOptions.Compiled);
        }
        /// <summary>
        /// Throws FormatException on input that is not valid Base64. The decoded bytes are read as
        /// UTF-8.
        /// </summary>
        string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }
        /// <summary>
        /// Joins a list value into one comma-separated string. For example, {"a","b"} gives "a,b",
        /// a single element gives its ToString(), and an empty array gives "", as does a null value
        /// (a missing item).
        /// </summary>
        private string createString(object value)
        {
            string myTempBuffer = "";
            if (value == null)
            {
                return "";
            }
            try
            {
                // If the value is not an object[], the cast throws and the catch below returns "".
                // Elements that are not strings, such as numbers or dates, are joined as text.
                object[] values = (object[])value;

                if (values.Count() != 0)
                {
                    if (values.Count() == 1)
                    {
                        myTempBuffer = values[0].ToString();
                    }
                    else
                    {
                        foreach (object element in values)
                        {
                            myTempBuffer = myTempBuffer + element + ",";
                        }
                        if (myTempBuffer.Length > 0)
                        {
                            myTempBuffer = myTempBuffer.Substring(0, myTempBuffer.Length - 1);
                        }
                    }
                }
                if (String.IsNullOrEmpty(myTempBuffer) == false)
                {
                    myTempBuffer = myTempBuffer.Replace("\0", "");
                    myTempBuffer = myTempBuffer.Replace("\x00", "");
                    myTempBuffer = myTempBuffer.Replace("?", "");
                    myTempBuffer = myTempBuffer.Replace("Û", "");
                }
            }
            catch
            { }
            return myTempBuffer;
        }
        /// <summary>
        /// Depth-first search that returns the first node whose FullPath matches. FullPath is built
        /// with the TreeView's PathSeparator, so path must use that same separator. Returns null
        /// when nothing matches.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
            TreeNode resultNode = null;

            foreach (TreeNode node in nodes)
            {
                if (node.FullPath == path)
                {
                    return node;
                }
                else
                {
                    if (node.Nodes.Count > 0)
                    {
                        resultNode = GetNodeFromPath(node.Nodes, path); // Will stop at first match
                    }
                }
                if (resultNode != null)
                {
                    return resultNode;
                }
            }
            return null;
        }
        /// <summary>
        /// Every selection creates a new timestamped NSFtoPST_Recovery_ subfolder inside the chosen
        /// folder. The stored path ends with a backslash. The timestamp comes from the current
        /// culture's format with separators removed.
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbDialog = new FolderBrowserDialog();
            System.Windows.Forms.DialogResult result = fbDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                destinationDir = fbDialog.SelectedPath;

                string dt = System.DateTime.Now.ToString();
                dt = dt.Replace("/", "");
                dt = dt.Replace(":", "");
                dt = dt.Replace(" ", "");
                dt = dt.Replace("AM", "_AM");
                dt = dt.Replace("PM", "_PM");
                destinationDir = destinationDir + "\\NSFtoPST_Recovery_" + dt + "\\";
                System.IO.Directory.CreateDirectory(destinationDir);
                pathBox.Text = destinationDir;
            }

        }
        /// <summary>
        /// Builds the full output path and records it in currentPstPath. When splitPstBox is checked,
        /// each call takes the next number. With DestinationStoreName "Mail.pst" and pstSplitNumber at
        /// 2, the name is "Mail_2.pst", and the counter moves to 3.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {
            if (splitPstBox.Checked)
            {
                pstFileName = DestinationStoreName;
                // Only the exact ".pst" and ".PST" spellings are stripped before the number is
                // added. A mixed case such as ".Pst" stays in the name.
                pstFileName = pstFileName.Replace(".pst", "");
                pstFileName = pstFileName.Replace(".PST", "");
                pstFileName = pstFileName + "_" + pstSplitNumber.ToString() + ".pst";
                pstSplitNumber++;
            }
            else
            {
                pstFileName = DestinationStoreName + ".pst";
            }
            string destinationPST = destinationDir + "\\" + pstFileName + "";

            // An existing file is never overwritten. Instead, a culture-formatted current time
            // with '/', '\', spaces and ':' removed is appended after the name, before ".pst".
            if (File.Exists(destinationPST))
            {
                string dt;
                DateTime Time = DateTime.Now;
                dt = Time.ToString();
                dt = dt.Replace("/", "");
                dt = dt.Replace("\\", "");
                dt = dt.Replace(" ", "");
                dt = dt.Replace(":", "");
                destinationPST = destinationDir + "\\" + Path.GetFileNameWithoutExtension(pstFileName) + dt + ".pst";
            }
            currentPstPath = destinationPST;
            return destinationPST;
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show("Are you sure to abort the NSF to PST conversion? ", pd.pd_title, MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {
                // The flag is set before the worker is touched, so it is already raised even if
                // the abort attempt below throws.
                abortFlag = 1; // it means Abort Button was pressed
                try
                {
                    // A live worker thread, in any state, is ended. Any exception is swallowed so
                    // that Close still runs.
                    if (this.worker != null && this.worker.IsAlive)
                    {
                        this.worker.Abort();
                        this.workerStart = null;
                    }
                }
                catch
                { }
                // Close raises FormClosing, which repeats the same live-thread check.
                this.Close();
            }

        }
        /// <summary>
        /// Runs on every close, not only after an abort, so a running export stops after its
        /// current item and a live worker thread is ended whenever the form goes away.
        /// </summary>
        private void SaveData_FormClosing(object sender, FormClosingEventArgs e)
        {
            abortFlag = 1;
            try
            {
                if (this.worker != null && this.worker.IsAlive)
                {
                    this.worker.Abort();
                    this.workerStart = null;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Checks run top to bottom and the first match wins. For example, a TypeName containing
        /// the proptag or mailheader URL returns 2 before the later branch offering 8 is reached.
        /// Unmatched ids fall through to 10. TypeName is read only after the TypeId checks fail,
        /// and a null TypeName throws at that point.
        /// </summary>
        private int EncodingType(string TypeId, string TypeName)
        {
            int nReturnValue = 0;
            //For Text property values
            if (TypeId == this.ProductName)
                nReturnValue = 0;//Text Type

            //For byte property values
            else if (TypeId == ("{00020329-0000-0000-C000-000000000046}") || TypeId == ("{00020329-0000-0000-C000-000000000046}"))
                nReturnValue = 3;//byte Type

            //For long property values
            else if (TypeId == ("{6ED8DA90-450B-101B-98DA-00AA003F1305}") || TypeId == ("{6ED8DA90-450B-101B-98DA-00AA003F1305}"))
                nReturnValue = 10;//long Type
            else if (TypeId == ("{00062008-0000-0000-C000-000000000046}"))
                nReturnValue = 9;//long Type

            //For date time property values
            else if (TypeId == ("{00020861-0000-0000-C000-000000000046}"))
                nReturnValue = 7;//DateTime Type

            //for boolean property values
            else if (TypeId == ("{00020906-0000-0000-C000-000000000046}"))
                nReturnValue = 5;//boolean Type

            //For unhandled property values
            else if (TypeId == ("PT_UNSPECIFIED"))
                nReturnValue = 10;//long Type

            //For currency property values
            else if (TypeId == ("{00062002-0000-0000-C000-000000000046}"))
                nReturnValue = 4;//currency Type

            //For smi property values
            else if (TypeId == ("{0006200A-0000-0000-C000-000000000046}") || TypeName.Contains("http://schemas.microsoft.com/mapi/proptag/") || TypeName.Contains("urn:schemas:mailheader:"))
                nReturnValue = 2;//smi Type

            //For utf property values
            else if (TypeId == ("{00020386-0000-0000-C000-000000000046}") || TypeName.Contains("http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/"))
                nReturnValue = 1;//utf Type

            //For long property values
            else if (TypeId == ("{00020381-9999-9999-9999-999999999999}") || TypeName.Contains("http://schemas.microsoft.com/mapi/proptag/") || TypeName.Contains("urn:schemas:mailheader:"))
                nReturnValue = 8;//long Type

            //For stream property values
            else if (TypeId == ("{0002038A-0000-0000-C000-000000000046}") || TypeName.Contains("http://schemas.microsoft.com/mapi/string/{00020328-0000-0000-C000-000000000046}/"))
                nReturnValue = 6;

            //For extension mapi values
            else if (TypeId == (""))
                nReturnValue = 10;//long Type


            else
                nReturnValue = 10;//long Type

            return nReturnValue;
        }



    }

}
