using System.Net;

/// <summary>
/// The other half of PatchKrok: asks the update server whether a file is there.
/// </summary>
public partial class PatchKrok
{
    /// <summary>
    /// Answers whether the file at the URL is on the server (a HEAD request answered with 200).
    /// </summary>
    bool patchfileExist(string url)
    {
        try
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "HEAD";
            request.Timeout = 4000;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                return response.StatusCode == HttpStatusCode.OK;
            }
        }
        catch (WebException)
        {
            return false;
        }
    }
}
