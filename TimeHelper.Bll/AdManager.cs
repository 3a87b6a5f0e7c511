/*
 * Keeps a static table of ads keyed by their mark, filled from an XML file. FetchAds downloads a
 * fresh copy to filePath, and GetAds parses whichever file loads into the Ads dictionary. A caller
 * therefore runs FetchAds before GetAds to see new data. Both methods clear the shared dictionary
 * first.
 */
using System.Collections.Generic;
using TimeHelper.Models;
using System.Xml;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace TimeHelper.Bll
{
    public class AdManager
    {
        private static Dictionary<string, Ad> ads = new Dictionary<string, Ad>();
        public static Dictionary<string, Ad> Ads
        {
            get { return AdManager.ads; }
            set { AdManager.ads = value; }
        }
        /// <summary>
        /// This is a relative path, so it resolves against the process's current directory.
        /// FetchAds writes it and GetAds reads it.
        /// </summary>
        public static string filePath = "temp.xml";

        public static void FetchAds()
        {
            try
            {
                // The old copy is deleted and the table cleared before the download. Any
                // exception, including a failed download, is swallowed, so afterwards the file may
                // be missing and GetAds falls back.
                File.Delete(filePath);
                Ads.Clear();
                WebClient client = new WebClient();
                client.DownloadFile("http://www.timeads.example/th/Client.xml", filePath);
            }
            catch
            {
            }
        }

        public static void GetAds()
        {
            Ads.Clear();
          
          
            XmlDocument originDocument = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the document are not
            // fetched.
            originDocument.XmlResolver = null;
            try
            {
                originDocument.Load(filePath);
            }
            catch
            {
                // If the downloaded file is absent or malformed, the copy beside the executable is
                // read instead. A failure here is not caught.
                originDocument.Load(Application.StartupPath+@"\client.xml");
            }
            
            XmlNode rootNode = originDocument.DocumentElement;
            
            foreach (XmlNode node in rootNode.ChildNodes)
            {
                if (node.Name == "item")
                {
                    Ad ad = new Ad();
                    foreach (XmlNode xn in node.ChildNodes)
                    {
                        switch (xn.Name)
                        {
                            case "title":
                                ad.Title = xn.InnerText;
                                break;
                            case "mark":
                                ad.Mark = xn.InnerText;
                                break;
                            case "content":
                                ad.Content = xn.InnerText;
                                break;
                            case "link":
                                ad.Link = xn.InnerText;
                                break;
                        }

                    }
                    // A repeated mark keeps the last item; an item without a mark is skipped.
                    if (ad.Mark != null)
                    {
                        Ads[ad.Mark] = ad;
                    }
                }
            }
        }
    }
}
