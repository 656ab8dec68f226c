/*
 * Turns message text, Base64 data and XML rich-text markup into cleaned or marked-up strings.
 * RichTextToHtml walks an XML node's children recursively. For each element name it either
 * recurses, wraps the result in fixed markup fragments, emits only a line break, or hands the
 * element to NodeToHtml, which renders one level of children itself. Every tag name and markup
 * fragment comes from Strings.StringTable by numeric id, so the output shape depends on that
 * table. No state is shared between methods; each builds its result in a local string, except
 * CleanAndReplaceTokens, which rewrites the caller's string through ref and swallows every
 * exception it meets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WelraVia;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Data.SQLite;

namespace TextProcessing
{
    internal partial class MessageTextHelper
    {
        /// <summary>
        /// Normalizes text in place in three steps. Control characters and the characters '/', '('
        /// and ')' become spaces, then each listed token is replaced, then the result is trimmed.
        /// Null or empty text is left untouched. Because the character pass runs first, a token
        /// containing '/', '(' or ')' can no longer match. Exceptions are swallowed, so a null
        /// tokens list leaves text with its characters spaced out but not trimmed.
        /// </summary>
        static private void CleanAndReplaceTokens(ref string text, List<string> tokens, string replacement, string excluded)
        {
            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    // Example: "(a/b)" followed by a carriage return becomes " a b  " here, and "a
                    // b" after the final trim.
                    text = text.Replace('\x008', ' ').Replace('\0', ' ').Replace('\x009', ' ').Replace('\r', ' ').Replace('\x007', ' ')
                    .Replace('\x00B', ' ').Replace('\x002', ' ').Replace('/', ' ').Replace('\x003', ' ')
                    .Replace('(', ' ').Replace(')', ' ')
                    .Replace('\x014', ' ').Replace('\x01B', ' ').Replace('\x010', ' ').Replace('\x012', ' ').Replace('\x015', ' ').Replace('\x019', ' ')
                    .Replace('\x004', ' ').Replace('\x011', ' ').Replace('\x016', ' ').Replace('\x00F', ' ').Replace('\x019', ' ')
                    .Replace('\x00E', ' ').Replace('\x012', ' ').Replace('\x013', ' ');
                    // Tokens are applied in list order to the running text, so an earlier token
                    // can consume text a later one would have matched. With tokens "ab" then "b"
                    // and replacement "-", the text "abc" becomes "-c".
                    if (tokens.Count > 0)
                    {
                        // Every token in the list is tried, the last one included.
                        for (int i = 0; i < tokens.Count; i++)
                        {
                            // string.Replace throws for a null or empty token; this inner catch
                            // skips just that token and lets the loop continue with the rest.
                            try
                            {
                                // Tokens equal to excluded, or to one fixed table entry, stay in
                                // the text. A null replacement makes string.Replace delete each
                                // match instead of substituting.
                                if (tokens[i] != excluded && tokens[i] != Strings.StringTable.Get(15702))
                                {
                                    text = text.Replace(tokens[i], replacement);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Trim also removes the spaces that the character pass left at either end, as
                    // in the example above.
                    text = text.Trim();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Decodes Base64 and reads the bytes as UTF-8; any NUL characters in the decoded text
        /// become spaces.
        /// </summary>
        public string DecodeBase64Text(string base64)
        {
            // Line feeds become spaces, which Convert.FromBase64String skips as whitespace.
            // Invalid Base64 throws FormatException, and a null argument fails on this Replace
            // call with NullReferenceException.
            base64 = base64.Replace('\n', ' ');
            byte[] bytes = Convert.FromBase64String(base64);
            // Bytes that are not valid UTF-8 decode to replacement characters rather than
            // throwing.
            string text = System.Text.Encoding.UTF8.GetString(bytes);
            text = text.Replace('\0', ' ');
            return text;
        }

        /// <summary>
        /// Unlike DecodeBase64Text, this returns the raw bytes with no text decoding or character
        /// cleanup; invalid input throws FormatException.
        /// </summary>
        public byte[] DecodeBase64(string base64)
        {
            return Convert.FromBase64String(base64);
        }

        public NodeDataValue CreateNode(string key, string value, string type)
        {
            // Only copies the three arguments into the new object; no value is checked or
            // converted.
            return new NodeDataValue
            {
                Key = key,
                Value = value,
                type = type
            };
        }

        /// <summary>
        /// Renders one element and its direct children into a single string. The output is an
        /// opening fragment, up to two recognised attributes, a closing fragment, then one piece
        /// per child. A child's own markup reaches the output as cleaned InnerXml text rather than
        /// being walked. node must be an element, since its Attributes collection is read and is
        /// null for other node kinds.
        /// </summary>
        public string NodeToHtml(XmlNode node)
        {
            string result = Strings.StringTable.Get(20448);
            string attributes = "";

            int i;
            XmlAttribute attribute;
            string name;
            if (node.Attributes.Count > 0)
            {
                // Only attributes whose name equals one of two table entries are kept, in document
                // order. Each is written as name, separator fragment, value and closing fragment;
                // all other attributes are dropped.
                for (i = 0; i < node.Attributes.Count; i++)
                {
                    attribute = node.Attributes[i];
                    name = attribute.Name;
                    if (name == Strings.StringTable.Get(20462))
                    {
                        attributes += attribute.Name + Strings.StringTable.Get(20478) + attribute.Value + Strings.StringTable.Get(20486);
                    }
                    else if (name == Strings.StringTable.Get(20494))
                    {
                        attributes += attribute.Name + Strings.StringTable.Get(20478) + attribute.Value + Strings.StringTable.Get(20486);
                    }
                }
            }

            // The closing fragment is appended even when no attribute matched, so the opening
            // fragment is always followed by it.
            result += attributes + Strings.StringTable.Get(20508);

            // Each child adds one piece ending in the same trailing fragment. The four named cases
            // and the fallback share one cleanup: ReplaceText over a StringBuilder seeded with the
            // content (capacity twice its length), then removal of three fixed fragments. They
            // differ only in their leading fragment.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == Strings.StringTable.Get(20522))
                {
                    string content = child.InnerXml;
                    content = ReplaceText(new StringBuilder(content, content.Length * 2), Strings.StringTable.Get(20534), "");
                    content = content.Replace(Strings.StringTable.Get(20540), "");
                    content = content.Replace(Strings.StringTable.Get(7094), "");
                    content = content.Replace(Strings.StringTable.Get(7400), "");
                    result = result + Strings.StringTable.Get(20550) + content + Strings.StringTable.Get(20600);
                }
                else if (child.Name == Strings.StringTable.Get(20608))
                {
                    string content = child.InnerXml;
                    content = ReplaceText(new StringBuilder(content, content.Length * 2), Strings.StringTable.Get(20534), "");
                    content = content.Replace(Strings.StringTable.Get(20540), "");
                    content = content.Replace(Strings.StringTable.Get(7094), "");
                    content = content.Replace(Strings.StringTable.Get(7400), "");
                    result = result + Strings.StringTable.Get(20618) + content + Strings.StringTable.Get(20600);
                }
                else if (child.Name == Strings.StringTable.Get(20666))
                {
                    string content = child.InnerXml;
                    content = ReplaceText(new StringBuilder(content, content.Length * 2), Strings.StringTable.Get(20534), "");
                    content = content.Replace(Strings.StringTable.Get(20540), "");
                    content = content.Replace(Strings.StringTable.Get(7094), "");
                    content = content.Replace(Strings.StringTable.Get(7400), "");
                    result = result + Strings.StringTable.Get(20676) + content + Strings.StringTable.Get(20600);
                }
                else if (child.Name == Strings.StringTable.Get(20724))
                {
                    string content = child.InnerXml;
                    content = ReplaceText(new StringBuilder(content, content.Length * 2), Strings.StringTable.Get(20534), "");
                    content = content.Replace(Strings.StringTable.Get(20540), "");
                    content = content.Replace(Strings.StringTable.Get(7094), "");
                    content = content.Replace(Strings.StringTable.Get(7400), "");
                    result = result + Strings.StringTable.Get(20750) + content + Strings.StringTable.Get(20600);
                }
                else if (child.Name == Strings.StringTable.Get(20798))
                {
                    // This branch writes no content and no leading fragment, only the value of one
                    // named attribute. If that attribute is absent, just the trailing fragment is
                    // appended.
                    string value = "";
                    if (child.Attributes.Count > 0)
                    {
                        for (int j = 0; j < child.Attributes.Count; j++)
                        {
                            XmlAttribute childAttribute = child.Attributes[j];
                            string childName = childAttribute.Name;
                            if (childName == Strings.StringTable.Get(20818))
                            {
                                value = childAttribute.Value;
                            }
                        }
                    }

                    result = result + value + Strings.StringTable.Get(20600);
                }
                else
                {
                    // A child whose name matches none of the tested names is rendered exactly like
                    // the second named case, with the same leading fragment.
                    string content = child.InnerXml;
                    content = ReplaceText(new StringBuilder(content, content.Length * 2), Strings.StringTable.Get(20534), "");
                    content = content.Replace(Strings.StringTable.Get(20540), "");
                    content = content.Replace(Strings.StringTable.Get(7094), "");
                    content = content.Replace(Strings.StringTable.Get(7400), "");
                    result = result + Strings.StringTable.Get(20618) + content + Strings.StringTable.Get(20600);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the rendered string for node's children depth-first, recursing into nested
        /// elements and appending Environment.NewLine after each handled child. When a recursive
        /// call returns empty text, several branches fall back to the child's InnerText without
        /// their wrapping fragments. A final pass removes one fixed fragment and any wrapper pair
        /// that encloses nothing but a line break.
        /// </summary>
        public string RichTextToHtml(XmlNode node)
        {
            string result = "";
            // addNewLines is set to true here and never changed, so every branch below that tests
            // it appends a line break.
            bool addNewLines = true;
            foreach (XmlNode child in node.ChildNodes)
            {
                // This element adds a line break only when it has children; a childless one adds
                // nothing at all.
                if (child.Name == Strings.StringTable.Get(20830))
                {
                    if (child.HasChildNodes)
                    {
                        result += RichTextToHtml(child);
                        if (addNewLines)
                        {
                            result += Environment.NewLine;
                        }
                    }
                }
                else if (child.Name == Strings.StringTable.Get(20846))
                {
                    // This name and the next two contribute nothing but a line break; their
                    // content is ignored.
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }
                }
                else if (child.Name == Strings.StringTable.Get(20858))
                {
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }
                }
                else if (child.Name == Strings.StringTable.Get(20870))
                {
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }
                }
                else if (child.Name == Strings.StringTable.Get(20888))
                {
                    // The wrapper is written even when recursion returns empty text. The cleanup
                    // at the end removes it only when exactly one line break sits between its two
                    // fragments.
                    if (child.HasChildNodes)
                    {
                        result = result + Strings.StringTable.Get(20898) + RichTextToHtml(child) + Strings.StringTable.Get(20908);
                    }
                    else
                    {
                        result = result + Strings.StringTable.Get(20898) + child.InnerText + Strings.StringTable.Get(20908);
                    }
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }
                }
                else if (child.Name == Strings.StringTable.Get(20920))
                {
                    // No wrapper here: the child's rendered children, or its InnerText when they
                    // render to nothing, are appended as they are.
                    if (child.HasChildNodes)
                    {
                        string inner = RichTextToHtml(child);
                        if (string.IsNullOrEmpty(inner))
                        {
                            result += child.InnerText;
                        }
                        else
                        {
                            result += inner;
                        }
                    }
                    else
                    {
                        result += child.InnerText;
                    }
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }

                }
                else if (child.Name == Strings.StringTable.Get(20930))
                {
                    if (child.HasChildNodes)
                    {
                        result += RichTextToHtml(child);
                    }
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }
                }
                else if (child.Name == Strings.StringTable.Get(20960))
                {
                    if (child.HasChildNodes)
                    {
                        // This child is rendered by NodeToHtml. That method handles only its
                        // direct children and does not recurse further.
                        result += NodeToHtml(child);
                    }
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }
                }
                else if (child.Name == Strings.StringTable.Get(20978))
                {
                    // Unlike the sibling branches, the childless case here wraps InnerXml rather
                    // than InnerText, so markup is kept as written instead of being flattened to
                    // text.
                    if (child.HasChildNodes)
                    {
                        string inner = RichTextToHtml(child);
                        if (string.IsNullOrEmpty(inner))
                        {
                            result += child.InnerText;
                        }
                        else
                        {
                            result = result + Strings.StringTable.Get(20992) + inner + Strings.StringTable.Get(21010);
                        }
                    }
                    else
                    {
                        result = result + Strings.StringTable.Get(20992) + child.InnerXml + Strings.StringTable.Get(21010);
                    }
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }
                }
                else if (child.Name == Strings.StringTable.Get(21030))
                {
                    // This branch and the next follow the same pattern with their own fragment
                    // pair: wrap the rendered children, or fall back to unwrapped InnerText when
                    // they render empty.
                    if (child.HasChildNodes)
                    {
                        string inner = RichTextToHtml(child);
                        if (string.IsNullOrEmpty(inner))
                        {
                            result += child.InnerText;
                        }
                        else
                        {
                            result = result + Strings.StringTable.Get(21050) + inner + Strings.StringTable.Get(21062);
                        }
                    }
                    else
                    {
                        result = result + Strings.StringTable.Get(21050) + child.InnerText + Strings.StringTable.Get(21062);
                    }
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }

                }
                else if (child.Name == Strings.StringTable.Get(21076))
                {
                    if (child.HasChildNodes)
                    {
                        string inner = RichTextToHtml(child);
                        if (string.IsNullOrEmpty(inner))
                        {
                            result += child.InnerText;
                        }
                        else
                        {
                            result = result + Strings.StringTable.Get(21098) + inner + Strings.StringTable.Get(21110);
                        }
                    }
                    else
                    {
                        result = result + Strings.StringTable.Get(21098) + child.InnerText + Strings.StringTable.Get(21110);
                    }
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }
                }
                else if (child.Name == Strings.StringTable.Get(21124))
                {
                    // Two attributes are recognised. One is written as name, separator fragment,
                    // value and closing fragment. The other is written as a fixed prefix, its
                    // value and the same closing fragment, so its own name never reaches the
                    // output. Any other attribute is dropped.
                    string attributes = "";
                    if (child.Attributes.Count > 0)
                    {
                        for (int j = 0; j < child.Attributes.Count; j++)
                        {
                            XmlAttribute attribute = child.Attributes[j];
                            string name = attribute.Name;
                            if (name == Strings.StringTable.Get(21142))
                            {
                                attributes += attribute.Name + Strings.StringTable.Get(20478) + attribute.Value + Strings.StringTable.Get(20486);
                            }
                            else if (name == Strings.StringTable.Get(21154))
                            {
                                attributes += Strings.StringTable.Get(21180) + attribute.Value + Strings.StringTable.Get(20486);
                            }
                        }
                    }

                    if (child.HasChildNodes)
                    {
                        // The element is emitted as opening fragment, collected attributes, a
                        // separator fragment, the rendered body and a closing fragment; with no
                        // children the body is InnerText.
                        result = result + Strings.StringTable.Get(21200) + attributes + Strings.StringTable.Get(748) + RichTextToHtml(child) + Strings.StringTable.Get(21210);
                    }
                    else
                    {
                        result = result + Strings.StringTable.Get(21200) + attributes + Strings.StringTable.Get(748) + child.InnerText + Strings.StringTable.Get(21210);
                    }
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }
                }
                else
                {
                    // A child whose name matches none of those tested is passed through without
                    // wrapping. For a text node that lands here, which has no children, that is
                    // its InnerText.
                    if (child.HasChildNodes)
                    {
                        string inner = RichTextToHtml(child);
                        if (string.IsNullOrEmpty(inner))
                        {
                            result += child.InnerText;
                        }
                        else
                        {
                            result += inner;
                        }
                    }
                    else
                    {
                        result += child.InnerText;
                    }
                    if (addNewLines)
                    {
                        result += Environment.NewLine;
                    }
                }
            }
            // Each recursive call has already applied both removals to its own output. Running
            // them again here also catches matches that span pieces joined at this level.
            result = result.Replace(Strings.StringTable.Get(21222), "");
            // Example: a child wrapped with fragments 20898 and 20908 whose only child is a
            // line-break-only element renders its inner part as one NewLine. That gives opening
            // fragment, NewLine, closing fragment, NewLine; this Replace removes the first three
            // parts, leaving a single NewLine.
            result = result.Replace(Strings.StringTable.Get(20898) + Environment.NewLine + Strings.StringTable.Get(20908), "");
            return result;
        }
    }
}
