/*
 * Holds helpers shared by the forms: key filtering for number entry, number formatting and
 * parsing, a gradient fill, a common color palette for two button types, and a registry flag. It
 * is also a user control whose only content is an image list loaded from resources. N and W pair
 * up: N turns zero into an empty string, and W turns empty or unparsable text back into 0.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using Crownwood.Magic.Controls;
using Microsoft.Win32;

namespace A{	
	public class SG : System.Windows.Forms.UserControl{
		private System.Windows.Forms.ImageList imageList;
		private System.ComponentModel.IContainer components;

		[DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern int GetSystemMetrics(int nIndex);

		public SG(){
			InitializeComponent();
		}

		static readonly int ConvertibleSlateModeMetric = 0x2003;
		static readonly int TabletPcMetric = 86;

		public static void K(Graphics graphics,Rectangle bounds){
			Brush brush = new LinearGradientBrush(bounds,Color.White,Color.LightSkyBlue,LinearGradientMode.Vertical);
			graphics.FillRectangle(brush,bounds);
		}
		
		public static void V(GL target){
			target.OY = Color.DodgerBlue;
			target.KY = Color.Blue;
			target.XY = Color.Gray;
			target.ZY = Color.Snow;
			target.VY = Color.Khaki;
			target.TY = Color.FromArgb(255,128,0);
		}
		
		public static void V(GlassButton button){
			button.AlternativeFocusBorderColor = Color.DodgerBlue;
			button.ForeColor = Color.Blue;
			button.BackColor = Color.Gray;
			button.ShineColor = Color.Snow;
			button.InnerBorderColor = Color.Khaki;
			button.GlowColor = Color.FromArgb(255,128,0);
		}

		/// <summary>
		/// Digits and control keys such as backspace always pass. A '.' passes only when the text
		/// is non-empty and does not yet contain DO.M(14832). Every other key is rejected.
		/// </summary>
		public static bool C(string text,char keyChar){
			if(Char.IsDigit(keyChar))
				return true;
			if(Char.IsControl(keyChar))
				return true;
			if(text.Length > 0)
				if(keyChar.Equals('.'))
					return text.IndexOf(DO.M(14832)) == -1;
			return false;
		}

		public static string N(double value){
			// Only an exact zero gives the empty string; a tiny nonzero value is still formatted.
			if(value == 0)
				return string.Empty;
			return string.Format(DO.M(16756),value);
		}

		public static double W(object value){
			double result;
			if(value == null)
				return 0;
			string text = value.ToString().Replace(DO.M(69578),string.Empty).Replace(DO.M(62),string.Empty).Trim();
			if(!double.TryParse(text,out result))
				return 0;							         
			return result;
		}

		public ImageList Q{
			get{
				return imageList;
			}
		}

		protected override void Dispose( bool disposing ){
			if(disposing)
				if(components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		public static bool L{
			get{
				return ReadRegistryFlag();
			}
		}

		private static bool ReadRegistryFlag(){
			// Registry.GetValue returns the default 0 when the value is missing and null when the
			// key is absent. A null or non-int result also counts as 0, so only a stored integer 1
			// gives true.
			object value = Registry.GetValue(DO.M(648124)
				,DO.M(648274),0);
			int flag = value is int ? (int)value : 0;
			return (flag == 1);
		}

		void InitializeComponent(){
			components = new Container();				
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SG));
			imageList = new ImageList(components);
			
			SuspendLayout();

			imageList.ImageStream =(ImageListStreamer)resources.GetObject(DO.M(648295));
			imageList.TransparentColor = Color.Transparent;
			imageList.Images.SetKeyName(0,string.Empty);
			imageList.Images.SetKeyName(1,string.Empty);
			imageList.Images.SetKeyName(2,string.Empty);
			imageList.Images.SetKeyName(3,string.Empty);
			imageList.Images.SetKeyName(4,string.Empty);
			imageList.Images.SetKeyName(5,string.Empty);
			imageList.Images.SetKeyName(6,string.Empty);
			imageList.Images.SetKeyName(7,string.Empty);
			imageList.Images.SetKeyName(8,string.Empty);
			imageList.Images.SetKeyName(9,string.Empty);
			imageList.Images.SetKeyName(10,string.Empty);
			imageList.Images.SetKeyName(11,DO.M(648342));
			imageList.Images.SetKeyName(12,DO.M(648361));
			
			Name = DO.M(648380);
			Size = new System.Drawing.Size(307,300);

			ResumeLayout(false);
		}
	}
}
