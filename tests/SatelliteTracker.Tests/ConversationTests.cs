/*
 * Tests Conversation from ZenvoLix.SSMConversation against a scripted peer. Each written request
 * is recorded, and each read takes the next scripted reply, so the tests can count sends and
 * retries exactly. Every case checks one way a reply can fail: lost, error code, wrong command, no
 * code, wrong arguments or cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;
using ZenvoLix;
using ZenvoLix.SSMConversation;

namespace SatelliteTracker.Tests
{
    public class ConversationTests
    {
        /// <summary>A peer that answers from a script; null is a lost reply.</summary>
        class ScriptedComm : IComm
        {
            public readonly Queue<string> Replies = new Queue<string>();
            public readonly List<string> Sent = new List<string>();
            public int ReadTimeoutMs { get; set; }
            public void PrepareForConversation() { }
            /// <summary>
            /// Once the queue is empty, Read returns null as a queued null does, so an exhausted
            /// script behaves as lost replies.
            /// </summary>
            public byte[] Read() { var r = Replies.Count > 0 ? Replies.Dequeue() : null; return r == null ? null : Encoding.ASCII.GetBytes(r); }
            public bool Write(byte[] b) { Sent.Add(Encoding.ASCII.GetString(b)); return true; }
            public void Dispose() { }
        }

        static Conversation Peer(uint retries, out ScriptedComm comm, params string[] replies)
        {
            comm = new ScriptedComm();
            foreach (var reply in replies)
                comm.Replies.Enqueue(reply);
            return new Conversation(comm) { Retries = retries };
        }

        [Fact]
        public void LostReplyIsSentAgainAndCounted()
        {
            // With 2 retries, the first reply is lost and the second answers. The request goes out
            // twice, and the retry statistics show 1 at index 1 and 0 everywhere else.
            var conversation = Peer(2, out var comm, null, "0,Add,3");
            // The command is written as its name and arguments joined by commas ("Add,1,2.5"). The
            // reply "0,Add,3" is code 0, the echoed command and one argument, read as an int.
            var args = conversation.Converse(new Command("Add", 1, 2.5), new ConverseParams(), typeof(int));
            Assert.Equal(3, args[0].ToInteger());
            Assert.Equal(new[] { "Add,1,2.5", "Add,1,2.5" }, comm.Sent);
            Assert.Equal(new[] { 0, 1, 0, 0, 0 }, conversation.Stats.Stat_RetryCounts);
        }

        [Fact]
        public void NoReplyAfterTheRetriesIsATimeout()
        {
            // One retry and no replies at all means one send plus one resend, both lost, which
            // ends in TimeoutException.
            var conversation = Peer(1, out var comm);
            Assert.Throws<ZenvoLix.SSMConversation.TimeoutException>(() => conversation.Converse(new Command("Get"), new ConverseParams()));
            Assert.Equal(2, comm.Sent.Count);
            Assert.Equal(1, conversation.Stats.Stat_RetryCounts.Last());
        }

        [Fact]
        public void ErrorCodeIsAnAnswerAndNotSentAgain()
        {
            // A reply with code 1 is a real answer: it becomes ErrorResponseException with
            // UnknownCommand after a single send, with no retry.
            var conversation = Peer(2, out var comm, "1,Get");
            var ex = Assert.Throws<ErrorResponseException>(() => conversation.Converse(new Command("Get"), new ConverseParams()));
            Assert.Equal(ResponseCode.UnknownCommand, ex.ResponseCode);
            Assert.Single(comm.Sent);
        }

        [Fact]
        public void ReplyToAnotherCommandIsSentAgainThenRefused()
        {
            // A reply naming another command is treated as lost: with one retry the second reply
            // is taken, and with none the call throws. A reply with no code ("?") gives the same
            // message after both sends.
            Assert.Single(Peer(1, out _, "0,Other", "0,Get,7").Converse(new Command("Get"), new ConverseParams(), typeof(int)));
            var ex = Assert.Throws<ConversationException>(() => Peer(0, out _, "0,Other").Converse(new Command("Get"), new ConverseParams()));
            Assert.Equal("Unexpected response to Get", ex.Message);
            var noCode = Peer(1, out var comm, "?", "?");
            Assert.Equal(ex.Message, Assert.Throws<ConversationException>(() => noCode.Converse(new Command("Get"), new ConverseParams())).Message);
            Assert.Equal(2, comm.Sent.Count);
        }

        [Fact]
        public void ArgumentsOfTheWrongTypeAreRefused()
        {
            // Exchange returns its result instead of throwing: "abc" is not an int, so ArgsCorrect
            // and Successful are false. Two arguments where one type is expected make Converse
            // throw.
            var result = Peer(0, out _, "0,Get,abc").Exchange(new Command("Get"), new ConverseParams(), typeof(int));
            Assert.False(result.ArgsCorrect);
            Assert.False(result.Successful);
            Assert.Throws<ConversationException>(() => Peer(0, out _, "0,Get,1,2").Converse(new Command("Get"), new ConverseParams(), typeof(int)));
        }

        [Fact]
        public void CachedReplyAnswersUntilItExpires()
        {
            var conversation = Peer(0, out var comm, "0,Get,1", "0,Get,2");
            // Replies stay cached for 300 ms. The second call is answered without sending, and
            // after a 400 ms sleep the next call sends again and gets the new reply, 2.
            conversation.CacheLifeTimeMs = 300;
            var cached = new ConverseParams(useCache: true);
            Assert.Equal(1, conversation.Converse(new Command("Get"), cached, typeof(int))[0].ToInteger());
            Assert.Equal(1, conversation.Converse(new Command("Get"), cached, typeof(int))[0].ToInteger());
            Assert.Single(comm.Sent);
            Thread.Sleep(400);
            Assert.Equal(2, conversation.Converse(new Command("Get"), cached, typeof(int))[0].ToInteger());
        }
    }
}
