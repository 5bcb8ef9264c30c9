using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WindStylePlayer
{
    public partial class Page
    {
        internal Storyboard btn_play_fadein;
        internal Storyboard btn_play_fadeout;
        internal Storyboard btn_pause_fadein;
        internal Storyboard btn_pause_fadeout;
        internal Image img_Cover;
        internal TextBlock tb_Title;
        internal MediaElement music;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/WindStylePlayer;component/Page.xaml", UriKind.Relative));
            this.btn_play_fadein = (Storyboard)this.FindName("btn_play_fadein");
            this.btn_play_fadeout = (Storyboard)this.FindName("btn_play_fadeout");
            this.btn_pause_fadein = (Storyboard)this.FindName("btn_pause_fadein");
            this.btn_pause_fadeout = (Storyboard)this.FindName("btn_pause_fadeout");
            this.img_Cover = (Image)this.FindName("img_Cover");
            this.tb_Title = (TextBlock)this.FindName("tb_Title");
            this.music = (MediaElement)this.FindName("music");
        }
    }
}
