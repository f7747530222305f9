using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class XMLManager : MonoBehaviour {
    //Each sprite item in the list contains one Banner image
    public List<Sprite> bannerFront;
    //Each sprite item in the list contains one Banner image
    public List<Sprite> bannerContent;

    public Sprite bannerTexture;
    public GameObject bannerFrontObj;
    public GameObject bannerContentObj;
    public List<PangolinXmlElement> xmlElements;
    public class PangolinXmlElement
    {
        public string name;
        public Dictionary<string, PangolinXmlChildNode> childNodes;
        public Dictionary<string, string> attributes;

        public PangolinXmlElement()
        {
            name = null;
            attributes = new Dictionary<string, string>();
            childNodes = new Dictionary<string, PangolinXmlChildNode>();
        }
    }

    public class PangolinXmlChildNode
    {
        public Dictionary<string, string> attributes;

        public PangolinXmlChildNode()
        {
            attributes = new Dictionary<string, string>();
        }
    }

    //Unity singleton pattern
    private static XMLManager _instance;
    public static XMLManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Reuses a scene instance if one exists; otherwise a new GameObject is created to
                // hold one.
                _instance = FindObjectOfType(typeof(XMLManager)) as XMLManager;
                if (_instance == null)
                {
                    var xmlManager = new GameObject("_xmlManager");
                    _instance = xmlManager.AddComponent<XMLManager>();
                }
            }
            return _instance;
        }
    }

    //*********************REGISTERING THE XML TAGS*****************
    //Registers the component
    public void RegisterTagHandler(string tagName, XMLBaseTagHandler tagHandler)
    {
        // Needs xmlTagHandlerDict created by DownloadXmlFile first; Add throws if the tag is
        // already registered.
        xmlTagHandlerDict.Add(tagName, tagHandler);
    }
    //*********************REGISTERING THE XML TAGS*****************

    void Start()
    {
        // Replaces any lists assigned in the Inspector with empty ones.
        bannerFront = new List<Sprite>();
        bannerContent = new List<Sprite>();
    }

    public List<string> url;
    public WWW xmlFile;
    public bool isXMLDownloaded;
    public bool isXmlRead;
    //To maintain all XmlTAGs
    public Dictionary<string, XMLBaseTagHandler> xmlTagHandlerDict = null;

    void Update()
    {

        if (xmlFile != null)
        {
            isDownloading = !isXMLDownloaded;
            // isXMLDownloaded keeps a finished response from being read again on later frames,
            // also when the read throws.
            if (xmlFile.isDone && !isXMLDownloaded)
            {
                isXMLDownloaded = true;
                isDownloading = false;

                ReadXml();
            }
        }
    }
    public bool useDownloadedBanner;

    public void ReadXml()
    {
        Debug.Log("*********XML FILE DOWNLOADED******");
        // Each read replaces the earlier results instead of adding to them.
        xmlElements = new List<PangolinXmlElement>();

        // Create the XmlDocument.
        XmlDocument doc = new XmlDocument();
        // No resolver, so DTDs and external entities are not fetched while loading.
        doc.XmlResolver = null;
        // Load the downloaded text into the document.
        doc.LoadXml(xmlFile.text);

        PangolinXmlElement element;

        // Go through all the elements with the requested tag.
        XmlNodeList elemList = doc.GetElementsByTagName(elementTag);
        // Matches by qualified name in document order, nested matches included; no match leaves
        // the list empty.
        foreach (XmlNode node in elemList)
        {
            element = new PangolinXmlElement();
            //Get the object type
            element.name = node.Name;

            //get all the attributes of element
            foreach (XmlAttribute attrib in node.Attributes)
            {
                element.attributes.Add(attrib.Name, attrib.Value);
            }

            //CHILD NODES
            foreach (XmlNode child in node.ChildNodes)
            {
                // Text and comment children have null Attributes and are kept with an empty map
                // under names such as #text.
                PangolinXmlChildNode childNode = new PangolinXmlChildNode();

                //get all the attributes of the child node
                if (child.Attributes != null)
                {
                    foreach (XmlAttribute attrib in child.Attributes)
                    {
                        childNode.attributes.Add(attrib.Name, attrib.Value);
                    }
                }

                // A repeated child name keeps the last child of that name.
                element.childNodes[child.Name] = childNode;
            }
            xmlElements.Add(element);
        }
        isXmlRead = true;
        foreach (PangolinXmlElement readElement in xmlElements)
        {
            print(readElement.name);
            print(readElement.attributes.Count);
            print(readElement.childNodes.Count);
        }
    }

    //********************************DOWNLOAD XML FILE */
    //starts the download; ReadXml is called from Update once it is done.
    //takes in xmlUrl from where the desired xml is to be downloaded.
    //takes elementTag to call the appropriate tagHandler script
    //takes within a base tag handler which is registered for that tag

    private string elementTag;
    public void DownloadXmlFile(string xmlUrl, string elementTag, XMLBaseTagHandler tagHandler)
    {

        // Replaced on each call, so only this download's tag handler stays registered.
        xmlTagHandlerDict = new Dictionary<string, XMLBaseTagHandler>();
        Debug.Log("*********ENTERING XML DOWNLOAD******");
        //DOWNLOAD THE XML FILE
        xmlFile = new WWW(xmlUrl);
        isXMLDownloaded = false;
        // Kept for ReadXml, which runs in a later frame once the download finishes.
        this.elementTag = elementTag;
        if (!xmlTagHandlerDict.ContainsKey(elementTag))
        {
            RegisterTagHandler(elementTag, tagHandler);
        }

    }
    //********************************DOWNLOAD XML FILE */
    public bool isDownloading;

}
