using System.Collections.Concurrent;
using Jigfdt.Fdt100;
using Xunit;

namespace SELBERO.PF.VDM2000IP.Tests
{
    /// <summary>What a channel answers to a device DTM, in order.</summary>
    internal sealed class ChannelAnswers : IFdtCommunicationEvents
    {
        /// <summary>
        /// Callbacks can arrive on another thread; the blocking collection hands them to the test
        /// thread in arrival order.
        /// </summary>
        private readonly BlockingCollection<string> m_Answers = new BlockingCollection<string>();

        public string Next()
        {
            string answer;
            // A missing answer fails the test after 20 s instead of hanging it.
            Assert.True(m_Answers.TryTake(out answer, 20000), "no answer from the channel");
            return answer;
        }

        public void OnConnectResponse(string invokeId, string response) { m_Answers.Add(response); }
        public void OnDisconnectResponse(string invokeId, string response) { m_Answers.Add(response); }
        public void OnTransactionResponse(string invokeId, string response) { m_Answers.Add(response); }
        /// <summary>
        /// An abort is queued as text, so Next still returns something the test can check.
        /// </summary>
        public void OnAbort(string communicationReference) { m_Answers.Add("abort " + communicationReference); }
    }
}
