/*
 * Renders an HTTP response and its request as one log string: status, reason, headers and content,
 * then the request URI, headers and content. A null response gives a fixed message, and a missing
 * request prints its fields as blanks.
 */
using System.Net.Http;

namespace SharedLogicUtils.source.Utils
{
    public static class LogFormat
    {
        private const string _httpLogResponse =
            "FormatHttpResponse - Response: status:{0} reason:{1}\n headers:{2}\n content:{3}\nRequest\n uri:{4}\n headers:{5}\n content:{6}";

        public static string FormatHttpResponse(HttpResponseMessage response)
        {
            if (response != null)
            {
                return string.Format(_httpLogResponse,
                    response.StatusCode,
                    response.ReasonPhrase,
                    response.Headers,
                    response.Content,
                    response.RequestMessage?.RequestUri,
                    response.RequestMessage?.Headers,
                    response.RequestMessage?.Content?.ToString());
            }

            return $"FormatHttpResponse - Response: null";
        }
    }
}
