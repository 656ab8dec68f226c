/*
 * Pulls one field's text out of a list of parsed nodes. GetFieldValue walks the nodes in order,
 * lower-cases each key and converts each value from HTML to text. It then picks a branch by
 * comparing the requested field with fixed literals. Each specific branch normalises carriage
 * returns, cuts the value at a type-specific marker and passes the rest to TextAfterMarker, with
 * TakeFirstSegment as a further pass in some branches. The constructor sets both private fields,
 * so neither is null once an instance exists.
 */
namespace TextProcessing
{
    internal partial class MessageTextHelper
    {
        /// <summary>
        /// Holds 17 lower-case part markers. Some entries are substrings of others: "accumulators"
        /// of "accumulators2", and "application/octet-stream" of its "mimetype: " form. A Contains
        /// test for the shorter entry therefore also matches text that holds the longer one.
        /// </summary>
        string[] mimeMarkers;
        /// <summary>
        /// Scans the nodes in order and returns the value picked for the given field, or an
        /// empty string when no node key matches. Each specific branch stops at its first match,
        /// but the final catch-all branch keeps looping, so there a later matching node overwrites
        /// an earlier one.
        /// </summary>
        public string GetFieldValue(System.Collections.Generic.List<WelraVia.NodeDataValue> nodes, string field)
        {
            // Stays empty when nodes is empty or no node matches. A null nodes list throws
            // NullReferenceException at the loop, and a node with a null Key throws it at ToLower.
            string text = "";
            foreach (WelraVia.NodeDataValue node in nodes)
            {
                var key = node.Key.ToLower();
                var value = node.Value;
                // The conversion runs for every node before any key test, so all marker searches
                // below look at the converted text, not the raw value.
                value = WelraVia.RightExportItems.ConvertHtmlToText(value);
                // The key is compared case-insensitively, but field itself must equal the exact
                // literal, so "MessageBody" falls through to the catch-all branch.
                if (key.Contains(field.ToLower()) && field == "messagebody")
                {
                    // Turning every "\n" into "\r" first gives one line-end style. For example
                    // "a\r\nb" becomes "a\r\rb", and the next Replace collapses that to "a\rb".
                    value = value.Replace("\n", "\r");
                    value = value.Replace("\r\r", "\r");
                    value = value.Replace("\n\r", "\r");
                    text = value;
                    // Contains and IndexOf are case-sensitive here, so only the lower-case marker
                    // is found. When it is absent, text keeps the whole normalised value and still
                    // goes through TextAfterMarker.
                    if (value.Contains("mimetype: text/plain"))
                    {
                        try
                        {
                            // Begins the text at the marker so that TextAfterMarker sees the marker
                            // at its start. IndexOf is only reached when Contains is true, so this
                            // Substring cannot go out of range.
                            text = value.Substring(value.IndexOf("mimetype: text/plain"));
                        }
                        catch
                        {
                        }
                    }
                    text = TextAfterMarker(text, "mimetype: text/plain");
                    // Breaking here makes the first node whose lowered key holds "messagebody"
                    // win, even if later nodes also match.
                    break;
                }
                else if (key.Contains(field.ToLower()) && field == "messagebody.app.8")
                {
                    // Unlike the messagebody branch, lone "\n" characters are kept. Replace makes
                    // a single non-overlapping pass, so "\r\r\r\r" becomes "\r\r", not "\r".
                    value = value.Replace("\r\r", "\r");
                    value = value.Replace("\n\r", "\r");
                    text = value;
                    if (value.Contains("mimetype: text/html"))
                    {
                        try
                        {
                            text = value.Substring(value.IndexOf("mimetype: text/html"));
                        }
                        catch
                        {
                        }
                    }
                    text = TextAfterMarker(text, "mimetype: text/html");
                    break;
                }
                else if (key.Contains(field.ToLower()) && field == (char)17 + "App.8")
                {
                    // In this branch and the next three, field must start with (char)17. Because
                    // the key test uses field.ToLower(), the node key must hold that same
                    // character followed by the lower-cased name, such as "app.8".
                    value = value.Replace("\r\r", "\r");
                    value = value.Replace("\n\r", "\r");
                    text = value;
                    if (value.Contains("mimetype: text/html"))
                    {
                        try
                        {
                            text = value.Substring(value.IndexOf("mimetype: text/html"));
                        }
                        catch
                        {
                        }
                    }
                    text = TextAfterMarker(text, "mimetype: text/html");
                    break;
                }
                else if (key.Contains(field.ToLower()) && field == (char)17 + "registrationkeyauto")
                {
                    value = value.Replace("\r\r", "\r");
                    value = value.Replace("\n\r", "\r");
                    text = value;
                    if (value.Contains("technology.notes.calendar.schema.general.22"))
                    {
                        try
                        {
                            text = value.Substring(value.IndexOf("technology.notes.calendar.schema.general.22"));
                        }
                        catch
                        {
                        }
                    }
                    text = TextAfterMarker(text, "technology.notes.calendar.schema.general.22");
                    break;
                }
                else if (key.Contains(field.ToLower()) && field == (char)17 + "registereddays")
                {
                    value = value.Replace("\r\r", "\r");
                    value = value.Replace("\n\r", "\r");
                    text = value;
                    if (value.Contains("technology.notes.calendar.schema.general.12"))
                    {
                        try
                        {
                            text = value.Substring(value.IndexOf("technology.notes.calendar.schema.general.12"));
                        }
                        catch
                        {
                        }
                    }
                    text = TextAfterMarker(text, "technology.notes.calendar.schema.general.12");
                    break;
                }
                else if (key.Contains(field.ToLower()) && field == (char)17 + "independentcustomer")
                {
                    value = value.Replace("\r\r", "\r");
                    value = value.Replace("\n\r", "\r");
                    text = value;
                    if (value.Contains("technology.notes.calendar.schema.appointment.56"))
                    {
                        try
                        {
                            text = value.Substring(value.IndexOf("technology.notes.calendar.schema.appointment.56"));
                        }
                        catch
                        {
                        }
                    }
                    text = TextAfterMarker(text, "technology.notes.calendar.schema.appointment.56");
                    // Applies a second pass with TakeFirstSegment to the section that was already
                    // cut out.
                    text = TakeFirstSegment(text);
                    break;
                }
                else if (key.Contains(field.ToLower()) && field == "\aapt_sinceid" && key.ToLower().StartsWith(field.ToLower()))
                {
                    // Besides containing the field, the lowered key must start with it. A key such
                    // as "x\aapt_sinceid" fails here and falls to the catch-all branch, where
                    // node.Key.Contains(field) is true, so it is taken without a break.
                    value = value.Replace("\r\r", "\r");
                    value = value.Replace("\n\r", "\r");
                    // "text/calendar" is tested before "ms_tnef", so a value holding both is cut
                    // at the calendar marker. Text is not preset in this branch, but each of the
                    // three paths assigns it before breaking.
                    if (value.Contains("text/calendar"))
                    {
                        try
                        {
                            text = value.Substring(value.IndexOf("text/calendar"));
                        }
                        catch
                        {
                        }
                        text = TextAfterMarker(text, "text/calendar");
                        break;
                    }
                    else if (value.Contains("ms_tnef"))
                    {
                        try
                        {
                            text = value.Substring(value.IndexOf("ms_tnef"));
                        }
                        catch
                        {
                        }
                        text = TextAfterMarker(text, "ms_tnef");
                        break;
                    }
                    else
                    {
                        // With neither marker present, the normalised value is returned as is,
                        // with no TextAfterMarker pass.
                        text = value;
                        break;
                    }
                }
                else if (node.Key.Contains(field))
                {
                    // This test is case-sensitive on the original key. An empty field reaches it
                    // because it equals none of the literals and every key contains "", so the
                    // last node's value is returned.
                    value = value.Replace("\r\r", "\r");
                    value = value.Replace("\n\r", "\r");
                    text = value;
                    // Nodes typed "0421" get TakeFirstSegment instead of a marker cut. Any
                    // exception there is swallowed, and text keeps the normalised value set just
                    // above.
                    if (node.type == "0421")
                    {
                        try
                        {
                            text = TakeFirstSegment(text);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // The lower-cased field name itself serves as the marker here.
                        text = TextAfterMarker(text, field.ToLower());
                    }
                }
            }
            return text;
        }
        public MessageTextHelper()
        {
            // Part markers. They are kept lower-case to match the lowercase literals that
            // GetFieldValue searches for.
            mimeMarkers = new string[]
            {
                "mimetype: text/calendar",
                "schema 56",
                "accumulators",
                "application/octet-stream",
                "........",
                "mimetype: application/octet-stream",
                "%querystring%",
                "mimetype: image/gif",
                "mimetype: text/html",
                "mimetype: text/plain",
                "from",
                "mimetype: multipart/mixed",
                "accumulators2",
                "mimetype: multipart/alternative",
                "mimetype: application/ms-tnef",
                "mimetype: image/jpeg",
                "mimetype: image/png"
            };
            names = new System.Collections.Generic.List<string>();
        }
        System.Collections.Generic.List<string> names;
    }
}
