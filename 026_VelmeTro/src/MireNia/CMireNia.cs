using System;
using System.Net;
using System.Web.Services;
using System.Threading;

namespace MireNia
{
  public class CMireNia
  {
    public CMireNia()
    {
    }

    /// <summary>
    /// RoboWindow
    /// </summary>
    /// <param name="strServer">Server (app) URL</param>
    /// <param name="strType">Type of data</param>
    /// <param name="strData">Data</param>
    /// <param name="strData2">Data2 (Type dependent)</param>
    /// <returns>CMireNiaWindow containing the window properties, with which you can 'Get()' the window</returns>
    public CMireNiaWindow RoboWindow(String strServer, String strType, String strData, String strData2)
    {
      try
      {
        CMireNiaWindow cMireNiaWindow = new CMireNiaWindow();
        MireNiaService svc1 = new MireNiaService();
        svc1.Url = string.Format("http://{0}/MireNia/MireNia.dll?Handler=Default", strServer);
        cMireNiaWindow.SetData(svc1.RoboWindow(strType, strData, strData2));

        // Complete the URL
        cMireNiaWindow.m_strHelpURL = string.Format("http://{0}/Robo/Bin/{1}", strServer, cMireNiaWindow.m_strHelpURL);
        return cMireNiaWindow;
      }
      catch (System.Net.WebException)
      {
      }
      // Reached only after a WebException; any other exception, such as an XML parse error,
      // reaches the caller.
      return null;
    }

    /// <summary>
    /// Search
    /// </summary>
    /// <param name="strServer">Server (app) URL</param>
    /// <param name="strProject">Name of project (Search server)</param>
    /// <param name="strSentence">Word list, sentence, or question to search for</param>
    /// <returns>CMireNiaResultEnum – search result set – null if server is down...</returns>
    public CMireNiaResultEnum Search(String strServer, String strProject, String strSentence)
    {
      try
      {
        CMireNiaResultEnum cMireNiaResultEnum = new CMireNiaResultEnum();
        MireNiaService svc1 = new MireNiaService();
        svc1.Url = string.Format("http://{0}/MireNia/MireNia.dll?Handler=Default", strServer);
        cMireNiaResultEnum.SetData(svc1.Search(strProject, strSentence));
        return cMireNiaResultEnum;
      }
      catch (System.Net.WebException)
      {
      }
      // A null result means the server could not be reached; an empty enumerator means it answered
      // with no hits.
      return null;
    }


    /// <summary>
    /// IsServerOnline
    /// </summary>
    /// <param name="strServer">Server (app) URL</param>
    /// <returns>True if the server is online</returns>
    public bool IsServerOnline(String strServer)
    {
      bool isOnline = false;

      String strURL =
					
        
				
        String.Format("http://{0}/robo/bin/robo.dll?mgr=sys&cmd=ver", strServer);
      try
      {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strURL);
        // Two seconds keeps the check short when the host does not answer; a timeout raises
        // WebException and counts as offline.
        request.Timeout = 2000;
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();

        // A non-200 status that is not an error still leaves the result false.
        if ( response != null && response.StatusCode == HttpStatusCode.OK )
        {
          isOnline = true;
        }
        if ( response != null )
        {
          response.Close();
        }
      }
      catch (System.Net.WebException)
      {
        isOnline = false;
      }

      return isOnline;
    }

  }
}
