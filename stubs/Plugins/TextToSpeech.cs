// Stand-in for the phone's text-to-speech plugin (Plugin.TextToSpeech): "speaks" by writing the
// text to standard output word by word at a steady pace, and stops early when cancelled.
using System;
using System.Threading;
using System.Threading.Tasks;
using Plugin.TextToSpeech.Abstractions;

namespace Plugin.TextToSpeech.Abstractions
{
    public interface ITextToSpeech
    {
        Task Speak(string text, CancellationToken cancelToken = default);
    }
}

namespace Plugin.TextToSpeech
{
    public static class CrossTextToSpeech
    {
        public static bool IsSupported => true;
        public static ITextToSpeech Current { get; } = new ConsoleSpeech();

        private class ConsoleSpeech : ITextToSpeech
        {
            public async Task Speak(string text, CancellationToken cancelToken = default)
            {
                foreach (var word in text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                {
                    await Task.Delay(150, cancelToken);
                    Console.Write(word + " ");
                }
                Console.WriteLine();
            }
        }
    }
}
