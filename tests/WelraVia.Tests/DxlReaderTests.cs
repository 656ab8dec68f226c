using System;
using System.Linq;
using TextProcessing;
using Xunit;

public class DxlReaderTests
{
    // The one DXL reader behind fnProcessXML, ReadDXL, Getdxlfiledataobject and ReadFileDXL.
    [Fact]
    public void ParseDxlReadsTypeFieldsAndAttachments()
    {
        string[] lines =
        {
            "<?xml version='1.0' encoding='utf-8'?>",
            "<!DOCTYPE note SYSTEM 'xmlschemas/domino_9_0_1.dtd'>",
            "<note noteinfo='Memo'>",
            "<field name='Subject'><text>Quarterly report\r\nsecond line</text></field>",
            "<field name='PostedDate'><datetime>20240105T101500,00+01</datetime></field>",
            "<field type='Attachment'><resourceentry><resource name='report.txt'><data>aGVsbG8=</data></resource></resourceentry></field>",
            "</note>"
        };
        var data = new TextCleaner().ParseDxl(lines);

        Assert.Equal("Memo", data.doctype);
        var subject = data.dxldata.Single(n => n.Key == "Subject");
        Assert.Equal("Quarterly report", subject.Value);
        Assert.Equal("text", subject.type);
        Assert.Equal("20240105T101500,00+01", data.dxldata.Single(n => n.Key == "PostedDate").Value);
        var attachment = Assert.Single(data.Attachments);
        Assert.Equal("report.txt", attachment.filename);
        Assert.Equal("hello", System.Text.Encoding.ASCII.GetString(attachment.filedata));
    }

    [Fact]
    public void ParseDxlGivesNullOnBrokenXml()
    {
        Assert.Null(new TextCleaner().ParseDxl(new[] { "<note noteinfo='Memo'>", "<field name='a'>" }));
    }
}
