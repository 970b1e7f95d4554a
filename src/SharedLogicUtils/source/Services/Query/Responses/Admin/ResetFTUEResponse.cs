using System.ComponentModel;

namespace SharedLogicUtils.source.Services.Query.Responses.Admin
{
    public class ResetFTUEResponse : RainierResponse
    {
        /// <summary>
        /// Tells whether a reset really happened rather than only the request succeeding.
        /// </summary>
        [DefaultValue(false)]
        public bool didPerformReset;
    }
}
