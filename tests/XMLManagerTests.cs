using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class XMLManagerTests : TestGame
{
    // Downloads a file of the test's own through WWW (file://; no text: a file that is not there) and steps the frame that reads it.
    XMLManager Download(XMLManager xml, string text)
    {
        // Placed under the test's saves folder, which Dispose deletes.
        string file = Path.Combine(saves, Guid.NewGuid().ToString("N") + ".xml");
        if (text != null) File.WriteAllText(file, text);
        xml.DownloadXmlFile(new Uri(file).AbsoluteUri, "option", new XMLBaseTagHandler());
        // Fails the test if WWW is not done within five seconds.
        Assert.True(SpinWait.SpinUntil(() => xml.xmlFile.isDone, 5000));
        Host.Step();
        return xml;
    }

    [Fact]
    public void DownloadXmlFileReadsEachElementOnALaterFrame()
    {
        XMLManager xml = GameManager.instance.xmlManager;
        Assert.False(xml.isXmlRead);
        Download(xml, "<lottery><option name=\"1\" chance=\"30\"><Bee locked=\"true\"/><Whale/></option><option name=\"2\" chance=\"70\"/></lottery>");
        Assert.True(xml.isXmlRead);
        Assert.Equal(2, xml.xmlElements.Count);
        Assert.Equal("option", xml.xmlElements[0].name);
        Assert.Equal("30", xml.xmlElements[0].attributes["chance"]);
        Assert.Equal(new[] { "Bee", "Whale" }, xml.xmlElements[0].childNodes.Keys);
        Assert.Equal("true", xml.xmlElements[0].childNodes["Bee"].attributes["locked"]);
        Assert.Equal("70", xml.xmlElements[1].attributes["chance"]);
        Assert.Empty(xml.xmlElements[1].childNodes);
        // One more frame clears the downloading flag.
        Host.Step();
        Assert.False(xml.isDownloading);

        // A second download is read too.
        Download(xml, "<lottery><option name=\"3\" chance=\"100\"/></lottery>");
        Assert.Equal("3", Assert.Single(xml.xmlElements).attributes["name"]);
    }

    [Fact]
    public void RepeatedChildNameKeepsTheLastAndAFailedDownloadIsReadOnce()
    {
        XMLManager xml = Download(GameManager.instance.xmlManager,
            "<lottery><option name=\"3\"><Bee locked=\"false\"/><Bee locked=\"true\"/></option></lottery>");
        Assert.True(xml.isXmlRead);
        // The two Bee children collapse into one key, and the later one's attribute wins.
        Assert.Equal("true", Assert.Single(Assert.Single(xml.xmlElements).childNodes).Value.attributes["locked"]);

        // A fresh manager on its own GameObject, so the shared manager's state does not carry
        // over.
        xml = Download(new GameObject("other").AddComponent<XMLManager>(), null);
        Do("wait 0.5");
        Assert.False(xml.isXmlRead || xml.isDownloading);
        // Split gives 2 pieces for exactly one "Root element is missing", so the error is logged
        // once even after half a second of frames.
        Assert.Equal(2, log.ToString().Split("Root element is missing").Length);
    }
}
