/*
 * Checks Channel.IsReadableUrl and PlayParams.GetFixedUrl. Empty text, http and file URLs and
 * absolute paths count as readable, while the delayed URL and the udp2 scheme do not. GetFixedUrl
 * falls back to the channel's URL, trimmed, and prefers the parameters' own URL when one is set.
 */
using BaseTypes;
using Xunit;

namespace PriroRel.Tests
{
    // The URL rules that the desktop player's Play rests on (the player itself is WPF).
    public class PlayUrlRulesTests
    {
        [Fact]
        public void PlayableUrlsAreStreamsLocalFilesOrEmptyAndTheChannelUrlIsTheFallback()
        {
            Assert.True(Channel.IsReadableUrl(""));
            Assert.True(Channel.IsReadableUrl("http://tv.local/live.m3u8"));
            Assert.True(Channel.IsReadableUrl("file:///tmp/a.mp4"));
            Assert.True(Channel.IsReadableUrl("/tmp/a.mp4"));
            Assert.False(Channel.IsReadableUrl(Channel.GetDelayedUrl()));
            Assert.False(Channel.IsReadableUrl("udp2://x"));
            Assert.Equal("http://a/b", new PlayParams { Channel = new Channel { Url = " http://a/b " } }.GetFixedUrl());
            Assert.Equal("/f.mp4", new PlayParams { Url = "/f.mp4", Channel = new Channel { Url = "http://a/b" } }.GetFixedUrl());
        }
    }
}
