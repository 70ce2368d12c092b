/*
 * Holds the settings and outcome of one conversation. ConverseParams carries the caching option,
 * ConverseResult records what was checked in the reply, and the exception types report timeouts
 * and error response codes.
 */
using System;

namespace ZenvoLix.SSMConversation
{
    public class ConverseParams
    {
        public Boolean UseCache;

        public ConverseParams(Boolean useCache = false)
        {
            this.UseCache = useCache;
        }
    }

    public struct ConverseResult
    {
        public Boolean IsTimeout;

        public ResponseCode? Code;
        public Boolean? CmdEchoMatches;

        public Argument[] Args;
        public Boolean? ArgsCorrect;

        /// <summary>
        /// A null CmdEchoMatches counts as failure, while a null ArgsCorrect counts as success, so
        /// unchecked arguments do not fail the result.
        /// </summary>
        public Boolean Successful
        {
            get
            {
                return !this.IsTimeout
                    && this.Code == ResponseCode.Ok
                    && this.CmdEchoMatches == true
                    && (this.ArgsCorrect ?? true);
            }
        }
    }

    public class ConversationException : Exception
    {
        public ConversationException(String message) : base(message) { }
    }

    public class TimeoutException : ConversationException
    {
        public TimeoutException()
            : base("Conversation Timeout")
        {
        }
    }

    public class ErrorResponseException : ConversationException
    {
        public ResponseCode ResponseCode { get; }
        public ErrorResponseException(ResponseCode responseCode)
            : base("Error Response: " + responseCode.ToString())
        {
            this.ResponseCode = responseCode;
        }
    }
}
