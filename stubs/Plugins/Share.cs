// Stand-in for the phone's share sheet (Plugin.Share): writes the shared message to standard
// output and reports success.
using System;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
    }

    public interface IShare
    {
        Task<bool> Share(ShareMessage message);
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static bool IsSupported => true;
        public static IShare Current { get; } = new ConsoleShare();

        private class ConsoleShare : IShare
        {
            public Task<bool> Share(ShareMessage message)
            {
                // Prints instead of opening the system share sheet that the plugin shows on a
                // device.
                Console.WriteLine("Share: " + message.Title);
                Console.WriteLine(message.Text);
                Console.WriteLine(message.Url);
                return Task.FromResult(true);
            }
        }
    }
}
