/*
 * Plays one audio source with a cover image and a title, and shows play and pause buttons that
 * fade in on mouse enter and fade out on mouse leave. The playing flag is set by the constructor
 * from autoPlay and updated by Play, Pause and MediaEnded. It decides which button each hover
 * animates. If the music or cover URL is missing, no media is loaded and a fixed message is shown
 * in the title.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Browser;

namespace WindStylePlayer
{
    public partial class Page : UserControl
    {
        /// <summary>
        /// Tracks whether audio should be playing and chooses between the play and pause
        /// storyboards.
        /// </summary>
        private bool playing = false;
        /// <summary>
        /// Read only when the media ends; the constructor overrides it only when both URLs are
        /// present.
        /// </summary>
        private bool loop = true;

        public Page(string music, string cover, string title, bool autoPlay, bool loop)
        {
            InitializeComponent();

            // If either URL is null or empty, playing stays false and no source is set.
            if (string.IsNullOrEmpty(music) || string.IsNullOrEmpty(cover))
            {
                this.tb_Title.Text = "请输入正确的URL";
            }
            else
            {                
                this.music.Source = new Uri(music, UriKind.RelativeOrAbsolute);
                BitmapImage img = new BitmapImage();
                img.UriSource = new Uri(cover, UriKind.RelativeOrAbsolute);
                this.img_Cover.Source = img;

                this.tb_Title.Text = title;

                this.music.AutoPlay = autoPlay;
                // Matches the flag to AutoPlay so that, with autoplay on, the first hover fades in
                // the pause button.
                this.playing = autoPlay;
                this.loop = loop;

            }
        }

        private void MoveIn(object sender, MouseEventArgs e)
        {
            if (playing)
                btn_pause_fadein.Begin();
            else
                btn_play_fadein.Begin();
        }

        private void MoveOut(object sender, MouseEventArgs e)
        {
            if (playing)
                btn_pause_fadeout.Begin();
            else
                btn_play_fadeout.Begin();
        }

        private void Play(object sender, MouseButtonEventArgs e)
        {
            this.music.Play();
            playing = true;

            // Swaps the buttons, with the play button fading out and the pause button fading in;
            // Pause does the reverse.
            btn_play_fadeout.Begin();
            btn_pause_fadein.Begin();
        }

        private void Pause(object sender, MouseButtonEventArgs e)
        {
            this.music.Pause();
            this.playing = false;

            btn_pause_fadeout.Begin();
            btn_play_fadein.Begin();
        }

        private void music_MediaEnded(object sender, RoutedEventArgs e)
        {
            this.playing = false;
            // Rewinds to the start so that a loop restart or a later Play begins from zero.
            this.music.Position = TimeSpan.Zero;

            if (loop)
            {
                this.music.Play();
                this.playing = true;
            }
        }
    }
}
