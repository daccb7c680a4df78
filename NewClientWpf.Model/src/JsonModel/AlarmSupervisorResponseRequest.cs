/*
 * Adds an integer answer result to the fields inherited from the request base model.
 */
using Newtonsoft.Json;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model.JsonModel
{
    public class AlarmSupervisorResponseRequest : RequestBaseModel
    {
        [JsonProperty("answerResult")]
        public int AnswerResult { get; set; }
    }
}
