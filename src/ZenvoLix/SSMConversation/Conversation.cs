using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace ZenvoLix.SSMConversation
{
    /// <summary>
    /// The code that leads every reply; anything but Ok is the peer refusing the command.
    /// </summary>
    public enum ResponseCode
    {
        Ok = 0,
        UnknownCommand = 1,
        InvalidArguments = 2,
    }

    /// <summary>
    /// Runs one exchange at a time over an IComm. A text command goes out as its name and
    /// arguments joined with commas, a raw command as its RawCmd bytes; the reply is the
    /// response code, the echoed command name and the reply arguments, joined the same way.
    /// </summary>
    public class Conversation
    {
        readonly IComm Comm;
        readonly ResponseCache Cache = new ResponseCache();

        public Conversation(IComm comm)
        {
            this.Comm = comm;
        }

        /// <summary>
        /// How many times a command is sent again after a lost or garbled reply.
        /// </summary>
        public UInt32 Retries { get; set; }

        /// <summary>
        /// How long a reply stored for ConverseParams.UseCache answers in place of the peer.
        /// </summary>
        public Int32 CacheLifeTimeMs { get; set; } = 1000;

        public CommunicationStats Stats { get; } = new CommunicationStats();

        public static byte[] Encode(Command command)
        {
            if (command.RawCmd != null)
                return command.RawCmd.ToArray();
            return Encoding.ASCII.GetBytes(String.Join(",", new[] { command.Cmd }.Concat(command.Args.Select(a => a.ToString()))));
        }

        /// <summary>
        /// Returns the reply arguments, already checked against argTypes, or throws when the
        /// exchange is not Successful.
        /// </summary>
        public Argument[] Converse(Command command, ConverseParams converseParams, params Type[] argTypes)
        {
            var result = this.Exchange(command, converseParams, argTypes);
            if (result.IsTimeout)
                throw new TimeoutException();
            if (result.Code.HasValue && result.Code != ResponseCode.Ok)
                throw new ErrorResponseException(result.Code.Value);
            if (!result.Successful)
                throw new ConversationException("Unexpected response to " + command.Cmd);
            return result.Args;
        }

        public ConverseResult Exchange(Command command, ConverseParams converseParams, params Type[] argTypes)
        {
            if (converseParams.UseCache)
            {
                var cached = this.Cache.Get(command);
                if (cached.HasValue)
                    return cached.Value;
            }

            var request = Encode(command);
            var stopwatch = Stopwatch.StartNew();
            ConverseResult result;
            UInt32 retry = 0;
            while (true)
            {
                this.Comm.PrepareForConversation();
                this.Comm.Write(request);
                result = Parse(this.Comm.Read(), command.Cmd, argTypes);
                // An error code is an answer; only a lost, garbled or stray reply is sent again.
                if (result.CmdEchoMatches == true || retry == this.Retries)
                    break;
                retry++;
            }
            this.Stats.AddData((UInt32)stopwatch.ElapsedMilliseconds, retry, !result.Successful);

            if (converseParams.UseCache && result.Successful)
                this.Cache.Put(command, result, this.CacheLifeTimeMs);
            return result;
        }

        static ConverseResult Parse(byte[] reply, String cmd, Type[] argTypes)
        {
            var result = new ConverseResult { IsTimeout = reply == null };
            if (reply == null)
                return result;

            var fields = Encoding.ASCII.GetString(reply).TrimEnd('\r', '\n').Split(',');
            var code = new Argument(fields[0]);
            if (fields.Length < 2 || !code.IsInteger())
                return result;
            result.Code = (ResponseCode)code.ToInteger();
            result.CmdEchoMatches = fields[1] == cmd;
            result.Args = fields.Skip(2).Select(f => new Argument(f)).ToArray();
            if (result.Code == ResponseCode.Ok)
                result.ArgsCorrect = result.Args.TypeMatch(argTypes);
            return result;
        }
    }
}
