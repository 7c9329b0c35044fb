/*
 * Declares a GET-style and a POST-style call, each returning a WebServiceDto.
 */
namespace Assets.Scripts.Services
{
    interface IWebService
    {
        WebServiceDto GetEncrypted(string url, string queryString);
        WebServiceDto PostEncrypted(string url, object data);
    }
}
