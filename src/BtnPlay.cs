/*
 * A user control whose constructor only loads its markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace WindStylePlayer
{
	public partial class BtnPlay : UserControl
	{
        public BtnPlay()
		{
			InitializeComponent();
		}
	}
}
