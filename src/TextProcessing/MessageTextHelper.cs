namespace TextProcessing
{
    internal partial class MessageTextHelper
    {
        string[] mimeMarkers;
        /// <summary>
        /// Scans the nodes in order and returns the value picked for the field named by o, or an
        /// empty string when no node key matches. Each specific branch stops at its first match,
        /// but the final catch-all branch keeps looping, so there a later matching node overwrites
        /// an earlier one.
        /// </summary>
        public string GetFieldValue(System.Collections.Generic.List<WelraVia.NodeDataValue> e, string o)
        {
            string x = "";
            foreach (WelraVia.NodeDataValue node in e)
            {
                var b = node.Key.ToLower();
                var v = node.Value;
                // Markup is stripped from every node before the key is tested, so the branches
                // below always work on plain text, even for nodes that end up skipped.
                v = WelraVia.RightExportItems.ConvertHtmlToText(v);
                // The key is compared case-insensitively, but o itself must equal the exact
                // literal, so "MessageBody" falls through to the catch-all branch.
                if (b.Contains(o.ToLower()) && o == "messagebody")
                {
                    // Order matters: \n becomes \r first, so "\r\n" turns into "\r\r" and the next
                    // line collapses it to one \r. Only one pass is made, so "\n\n\n" becomes
                    // "\r\r" rather than "\r".
                    v = v.Replace("\n", "\r");
                    v = v.Replace("\r\r", "\r");
                    v = v.Replace("\n\r", "\r");
                    x = v;
                    if (v.Contains("mimetype: text/plain"))
                    {
                        try
                        {
                            // Begins the text at the marker so that TextAfterMarker sees the marker
                            // at its start. IndexOf is only reached when Contains is true, so this
                            // Substring cannot go out of range.
                            x = v.Substring(v.IndexOf("mimetype: text/plain"));
                        }
                        catch
                        {
                        }
                    }
                    x = TextAfterMarker(x, "mimetype: text/plain");
                    break;
                }
                else if (b.Contains(o.ToLower()) && o == "messagebody.app.8")
                {
                    v = v.Replace("\r\r", "\r");
                    v = v.Replace("\n\r", "\r");
                    x = v;
                    if (v.Contains("mimetype: text/html"))
                    {
                        try
                        {
                            x = v.Substring(v.IndexOf("mimetype: text/html"));
                        }
                        catch
                        {
                        }
                    }
                    x = TextAfterMarker(x, "mimetype: text/html");
                    break;
                }
                else if (b.Contains(o.ToLower()) && o == (char)17 + "App.8")
                {
                    v = v.Replace("\r\r", "\r");
                    v = v.Replace("\n\r", "\r");
                    x = v;
                    if (v.Contains("mimetype: text/html"))
                    {
                        try
                        {
                            x = v.Substring(v.IndexOf("mimetype: text/html"));
                        }
                        catch
                        {
                        }
                    }
                    x = TextAfterMarker(x, "mimetype: text/html");
                    break;
                }
                else if (b.Contains(o.ToLower()) && o == (char)17 + "registrationkeyauto")
                {
                    v = v.Replace("\r\r", "\r");
                    v = v.Replace("\n\r", "\r");
                    x = v;
                    if (v.Contains("technology.notes.calendar.schema.general.22"))
                    {
                        try
                        {
                            x = v.Substring(v.IndexOf("technology.notes.calendar.schema.general.22"));
                        }
                        catch
                        {
                        }
                    }
                    x = TextAfterMarker(x, "technology.notes.calendar.schema.general.22");
                    break;
                }
                else if (b.Contains(o.ToLower()) && o == (char)17 + "registereddays")
                {
                    v = v.Replace("\r\r", "\r");
                    v = v.Replace("\n\r", "\r");
                    x = v;
                    if (v.Contains("technology.notes.calendar.schema.general.12"))
                    {
                        try
                        {
                            x = v.Substring(v.IndexOf("technology.notes.calendar.schema.general.12"));
                        }
                        catch
                        {
                        }
                    }
                    x = TextAfterMarker(x, "technology.notes.calendar.schema.general.12");
                    break;
                }
                else if (b.Contains(o.ToLower()) && o == (char)17 + "independentcustomer")
                {
                    v = v.Replace("\r\r", "\r");
                    v = v.Replace("\n\r", "\r");
                    x = v;
                    if (v.Contains("technology.notes.calendar.schema.appointment.56"))
                    {
                        try
                        {
                            x = v.Substring(v.IndexOf("technology.notes.calendar.schema.appointment.56"));
                        }
                        catch
                        {
                        }
                    }
                    x = TextAfterMarker(x, "technology.notes.calendar.schema.appointment.56");
                    // Applies a second pass with TakeFirstSegment to the section that was already
                    // cut out.
                    x = TakeFirstSegment(x);
                    break;
                }
                else if (b.Contains(o.ToLower()) && o == "\aapt_sinceid" && b.ToLower().StartsWith(o.ToLower()))
                {
                    v = v.Replace("\r\r", "\r");
                    v = v.Replace("\n\r", "\r");
                    if (v.Contains("text/calendar"))
                    {
                        try
                        {
                            x = v.Substring(v.IndexOf("text/calendar"));
                        }
                        catch
                        {
                        }
                        x = TextAfterMarker(x, "text/calendar");
                        break;
                    }
                    else if (v.Contains("ms_tnef"))
                    {
                        try
                        {
                            x = v.Substring(v.IndexOf("ms_tnef"));
                        }
                        catch
                        {
                        }
                        x = TextAfterMarker(x, "ms_tnef");
                        break;
                    }
                    else
                    {
                        x = v;
                        break;
                    }
                }
                else if (node.Key.Contains(o))
                {
                    v = v.Replace("\r\r", "\r");
                    v = v.Replace("\n\r", "\r");
                    x = v;
                    if (node.type == "0421")
                    {
                        try
                        {
                            x = TakeFirstSegment(x);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        x = TextAfterMarker(x, o.ToLower());
                    }
                }
            }
            return x;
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
