/*
 * Derives from AxHost to reach its protected GetIPictureDispFromPicture, which ImageToIPicture
 * uses to turn a drawing Image into an OLE IPictureDisp.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PowerCamPPT
{
    class PictureConverter : AxHost
    {
        public PictureConverter()
            : base("02FD5840-C1A3-448E-8310-98611DF58281")
        {
            MessageBox.Show("base");
        }

		public static stdole.IPictureDisp ImageToIPicture(Image image)
		{
			return (stdole.IPictureDisp)AxHost.GetIPictureDispFromPicture(image);
		} 
    }
}
