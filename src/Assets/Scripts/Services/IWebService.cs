namespace Assets.Scripts.Services
{
    /// <summary>
    /// Both calls return a WebServiceDto directly, not through a callback or task.
    /// </summary>
    interface IWebService
    {
        WebServiceDto GetEncrypted(string url, string queryString);
        WebServiceDto PostEcrypted(string url, object data);
    }
}
