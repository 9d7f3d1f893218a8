/*
 * Copies the watermark switches and text from a Config's basic settings into public fields.
 * Lucency, VAlign and Align keep their initial values because the constructor never sets them.
 */
using System.Web;
using System.Drawing.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Imaging;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
namespace FenbeNor.Components.Utility{
	/// <summary>
	/// 水印设置
	/// </summary>
	public class Water
	{
		public bool IsWaterMark=false;
		public byte Lucency=5;
		public bool WaterType=false;
		public VAlign VAlign=VAlign.Bottom;
		public Align Align=Align.Right;
		public string WaterObject="";
		public Water(FenbeNor.Components.Business.Config c)
		{
            
			// A flag is true only when the stored setting's text is exactly "1"; "0", an empty
			// string or any other value gives false.
			this.IsWaterMark=((c.BasicInfo[Business.Configs.BasicConfigNames.IsOpenWaterMark].ToString()=="1")?true:false);
			this.WaterType=((c.BasicInfo[Business.Configs.BasicConfigNames.WaterType].ToString()=="1")?true:false);
			this.WaterObject=c.BasicInfo[Business.Configs.BasicConfigNames.WaterString].ToString();
            
			
		}
	}
}
