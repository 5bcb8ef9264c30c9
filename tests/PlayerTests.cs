/*
 * Each test starts the App from the test assembly through Plugin.Start with a comma-separated list
 * of init parameters, then feeds Pass lines of the form "EventName ElementName" and checks named
 * page elements. Pass lines run without Show, so nothing is printed except in the test that
 * captures the console. The Start helper resets the plugin field on each call, so later asserts
 * read the most recently started page.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Silverlight;
using Xunit;

namespace WindStylePlayer.Tests
{
    public class PlayerTests
    {
        /// <summary>
        /// auto is left empty so each test appends its own value; Song + "false" gives auto=false,
        /// and tests that need looping add ",loop=" after it.
        /// </summary>
        private const string Song = "music=http://localhost/a.mp3,cover=http://localhost/c.png,title=Song,auto=";
        private Plugin plugin;

        /// <summary>
        /// Pass drops any line whose element is missing, lacks that event, or is not Visible, and
        /// drops a MediaEnded line unless the media is Playing.
        /// </summary>
        private MediaElement Start(string initParams, params string[] lines)
        {
            this.plugin = Plugin.Start(typeof(App).Assembly.Location, initParams);
            foreach (string line in lines)
                this.plugin.Pass(line);
            return (MediaElement)this.plugin.Page.FindName("music");
        }

        /// <summary>
        /// A button counts as shown only when it is Visible and fully opaque, so one that is
        /// Visible but whose Opacity is below 1.0 does not count.
        /// </summary>
        private bool Shown(string name)
        {
            UIElement element = (UIElement)this.plugin.Page.FindName(name);
            return element.Visibility == Visibility.Visible && element.Opacity == 1.0;
        }

        [Fact]
        public void StartShowsTheSongAndPlaysWithAuto()
        {
            MediaElement music = this.Start(Song + "false");
            Assert.Equal("Song", ((TextBlock)this.plugin.Page.FindName("tb_Title")).Text);
            Assert.Equal("http://localhost/c.png", ((Image)this.plugin.Page.FindName("img_Cover")).Source.UriSource.OriginalString);
            Assert.Equal("http://localhost/a.mp3", music.Source.OriginalString);
            // With auto=false nothing calls Play, so the state stays at its default Closed rather
            // than becoming Paused.
            Assert.Equal(MediaElementState.Closed, music.CurrentState);
            Assert.Equal(MediaElementState.Playing, this.Start("music=a.mp3,cover=c.png,auto=true").CurrentState);
        }

        [Fact]
        public void MissingCoverAsksForTheUrl()
        {
            // Without a cover parameter, music gets no Source and the title shows the prompt text
            // instead of the song title.
            Assert.Null(this.Start("music=a.mp3").Source);
            Assert.Equal("请输入正确的URL", ((TextBlock)this.plugin.Page.FindName("tb_Title")).Text);
        }

        [Fact]
        public void HoverShowsTheButtonOfTheState()
        {
            this.Start(Song + "false", "MouseEnter LayoutRoot");
            Assert.True(this.Shown("btn_Play"));
            this.plugin.Pass("MouseLeave LayoutRoot");
            Assert.False(this.Shown("btn_Play"));
        }

        [Fact]
        public void PlayPlaysAndSwapsTheButtons()
        {
            Assert.Equal(MediaElementState.Playing, this.Start(Song + "false", "MouseEnter LayoutRoot", "MouseLeftButtonDown btn_Play").CurrentState);
            Assert.True(this.Shown("btn_Pause") && !this.Shown("btn_Play"));
        }

        [Fact]
        public void PausePausesAndSwapsTheButtonsBack()
        {
            Assert.Equal(MediaElementState.Paused, this.Start(Song + "true", "MouseEnter LayoutRoot", "MouseLeftButtonDown btn_Pause").CurrentState);
            Assert.True(this.Shown("btn_Play") && !this.Shown("btn_Pause"));
        }

        [Theory]
        [InlineData("true", MediaElementState.Playing)]
        [InlineData("false", MediaElementState.Paused)]
        public void EndRewindsAndPlaysAgainWithLoop(string loop, MediaElementState state)
        {
            MediaElement music = this.Start(Song + "true,loop=" + loop);
            // Position is moved off zero first so the assertion shows that MediaEnded rewound it;
            // Pass pauses the media before raising MediaEnded, so Paused is what remains when loop
            // is false.
            music.Position = TimeSpan.FromMinutes(3);
            this.plugin.Pass("MediaEnded music");
            Assert.Equal(TimeSpan.Zero, music.Position);
            Assert.Equal(state, music.CurrentState);
        }

        [Fact]
        public void UnhandledErrorGoesToThePage()
        {
            TextWriter console = Console.Out;
            StringWriter page = new StringWriter();
            // auto=yes is not a valid Boolean, so startup throws and the error text reaches
            // Console.Out through HtmlWindow.Eval; Console.Out is restored before asserting so
            // later output is not captured.
            Console.SetOut(page);
            this.Start(Song + "yes");
            Console.SetOut(console);
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application String 'yes' was not recognized as a valid Boolean.", page.ToString());
        }
    }
}
