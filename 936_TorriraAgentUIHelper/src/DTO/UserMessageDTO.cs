namespace Torrira.Agent.UIHelper.DTO
{
    public class UserMessageDTO
    {
        /// <summary>
        /// It represent the result
        /// </summary>
        public int ResultCode { get; set; }
        public string UserMessage { get; set; }
    }
}
