namespace Assets.Scripts.Services
{
    /// <summary>
    /// What IWebService returns; nothing reads it yet.
    /// </summary>
    class WebServiceDto
    {
    }
}
