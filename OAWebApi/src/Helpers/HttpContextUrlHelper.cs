/*
 * Builds the base URL of the API from the current HTTP request's scheme and host. A caller can
 * pass its own host or IP to replace the request's host while keeping the request's port. It
 * throws when called outside an active request.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace OAWebAPI.Helpers
{
    public class HttpContextUrlHelper
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IConfiguration _configuration;

        // HttpContextUrlHelper()
        public HttpContextUrlHelper(IHttpContextAccessor httpContextAccessor, IConfiguration configuration)
        {
            _httpContextAccessor = httpContextAccessor;
            _configuration = configuration;
        }

        // GetApiUrl()
        // Επιστρέφει το URL του API (π.χ. http://mydomain.com)
        public string GetApiUrl(string? customIP = null)
        {
            var request = _httpContextAccessor.HttpContext?.Request;
            // HttpContext is null outside a request, for example in background work.
            if (request == null)
            {
                throw new InvalidOperationException("No active HTTP request.");
            }

            var scheme = request.Scheme;
            var host = request.Host;
            var port = host.Port;
            var apiPort = (port.HasValue ? $":{port.Value}" : string.Empty);

            if (!string.IsNullOrWhiteSpace(customIP))
            {
                return $"{scheme}://{customIP}{apiPort}";
            }

            // HostString already carries the port when one is present, so no suffix is appended
            // here.
            return $"{scheme}://{host}";
        }
    }
}
