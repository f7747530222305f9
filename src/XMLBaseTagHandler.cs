/// <summary>
/// Base of the handlers XMLManager keeps per XML tag (see RegisterTagHandler and DownloadXmlFile).
/// </summary>
public class XMLBaseTagHandler
{
}
