using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class XMLManagerTests : TestGame
{
    // Downloads a file of the test's own through WWW (file://) and steps the frame that reads it.
    XMLManager Download(XMLManager xml, string text)
    {
        string file = Path.Combine(saves, Guid.NewGuid().ToString("N") + ".xml");
        File.WriteAllText(file, text);
        xml.DownloadXmlFile(new Uri(file).AbsoluteUri, "option", new XMLBaseTagHandler());
        Assert.True(SpinWait.SpinUntil(() => xml.xmlFile.isDone, 5000));
        Assert.False(xml.isXmlRead);
        Host.Step();
        return xml;
    }

    [Fact]
    public void DownloadXmlFileReadsEachElementOnALaterFrame()
    {
        XMLManager xml = Download(GameManager.instance.xmlManager,
            "<lottery><option name=\"1\" chance=\"30\"><Bee locked=\"true\"/><Whale/></option><option name=\"2\" chance=\"70\"/></lottery>");
        Assert.True(xml.isXmlRead);
        Assert.Equal(2, xml.xmlElements.Count);
        Assert.Equal("option", xml.xmlElements[0].name);
        Assert.Equal("30", xml.xmlElements[0].attributes["chance"]);
        Assert.Equal(new[] { "Bee", "Whale" }, xml.xmlElements[0].childNodes.Keys);
        Assert.Equal("true", xml.xmlElements[0].childNodes["Bee"].attributes["locked"]);
        Assert.Equal("70", xml.xmlElements[1].attributes["chance"]);
        Assert.Empty(xml.xmlElements[1].childNodes);

        // A repeated child name throws out of the read: isXmlRead stays unset and the element is not kept.
        xml = Download(new GameObject("other").AddComponent<XMLManager>(),
            "<lottery><option name=\"3\"><Bee/><Bee/></option></lottery>");
        Assert.False(xml.isXmlRead);
        Assert.Empty(xml.xmlElements);
        Assert.Contains("ArgumentException", log.ToString());
    }
}
