/*
 * Loads the watermark and product-photo settings from the inherited config's BasicInfo table when
 * constructed, exposes them as properties, and writes them back through Update, which then calls
 * config.Update. Settings are stored as text or numbers and converted on the way in and out: flags
 * as 0/1, colours as HTML colour text, and positions as the digits "0" to "8", which the alignment
 * properties turn into vertical and horizontal placement. InitConfig has to run before any read or
 * write of config.
 */
using System;
using System.Drawing;
using FenbeNor.Components.Business.Configs;

namespace FenbeNor.Components.Configs
{
	public class WaterMarkConfig:BaseConfig
	{
		public WaterMarkConfig()
		{
			// InitConfig runs first because LoadWaterMarkConfig reads from config.
			InitConfig();
			LoadWaterMarkConfig();
		}

		private void LoadWaterMarkConfig()															//读取水印配置信息
		{
			// Any stored value other than "0" turns the watermark on. This pairs with Update,
			// which writes 1 or 0.
			IsOpenWaterMark = config.BasicInfo[BasicConfigNames.IsOpenWaterMark].ToString()=="0" ? false:true;
			// "0" means a text watermark and any other value means an image. Update writes the
			// same encoding back, so a load followed by a save keeps the type.
			WaterType = config.BasicInfo[BasicConfigNames.WaterType].ToString()=="0" ? WaterType.String : WaterType.Image;
			WaterString = config.BasicInfo[BasicConfigNames.WaterString].ToString();
			WaterImage = config.BasicInfo[BasicConfigNames.WaterImage].ToString();
			StringPosition = config.BasicInfo[BasicConfigNames.WaterPosition].ToString();
			ImagePosition = config.BasicInfo[BasicConfigNames.WaterImagePosition].ToString();
			// Stored values that are not numeric text make Convert throw, and the exception
			// escapes the constructor.
			WaterTransparence = Convert.ToInt32(config.BasicInfo[BasicConfigNames.WaterTransparence]);
			WaterFont = config.BasicInfo[BasicConfigNames.WaterFont].ToString();
			WaterColor = GetColorFromHTML(config.BasicInfo[BasicConfigNames.WaterColor].ToString());
			// The value goes through the WaterSize setter, so a stored size outside 11 to 499 is
			// ignored and the default of 30 stays.
			WaterSize = Convert.ToInt32(config.BasicInfo[BasicConfigNames.WaterSize]);
			goodsPhotoHeight = Convert.ToInt32(config.BasicInfo[BasicConfigNames.GoodsPhotoHeight]);
			goodsPhotoWidth = Convert.ToInt32(config.BasicInfo[BasicConfigNames.GoodsPhotoWidth]);
			isFillPhoto = Convert.ToBoolean(config.BasicInfo[BasicConfigNames.IsFillPhoto]);
			fillPhotoColor = config.BasicInfo[BasicConfigNames.FillPhotoColor].ToString();
		}

		/// <summary>
		/// Calls InitConfig again before writing, so the current property values, not those loaded
		/// at construction, are written into the config it prepares. config.Update is then called
		/// once, after all fields are set.
		/// </summary>
		public void Update()																		//更新水印配置
		{
			InitConfig();
			config.BasicInfo[BasicConfigNames.IsOpenWaterMark] = isOpenWaterMark ?1 : 0 ;
			config.BasicInfo[BasicConfigNames.WaterType] = waterType==WaterType.String ? 0:1 ;
			config.BasicInfo[BasicConfigNames.WaterString] = water ;
			config.BasicInfo[BasicConfigNames.WaterImage] = waterImage ;
			config.BasicInfo[BasicConfigNames.WaterPosition] = waterPosition ;
			config.BasicInfo[BasicConfigNames.WaterImagePosition] = waterImagePosition ;
			config.BasicInfo[BasicConfigNames.WaterTransparence] = waterTransparence ;
			config.BasicInfo[BasicConfigNames.WaterFont] = waterFont ;
			config.BasicInfo[BasicConfigNames.WaterColor] = GetColorToHTML(waterColor) ;
			config.BasicInfo[BasicConfigNames.WaterSize] = waterSize ;
			config.BasicInfo[BasicConfigNames.GoodsPhotoWidth]= goodsPhotoWidth ;
			config.BasicInfo[BasicConfigNames.GoodsPhotoHeight]= goodsPhotoHeight ;
			config.BasicInfo[BasicConfigNames.IsFillPhoto] = isFillPhoto ;
			config.BasicInfo[BasicConfigNames.FillPhotoColor] = fillPhotoColor ;

			config.Update();
		}

		#region 添加相应的变量以及对应的变量属性。
		private int goodsPhotoWidth=0;
		public int GoodsPhotoWidth
		{
			get{ return goodsPhotoWidth;}
			set{ goodsPhotoWidth=value;}
		}

		private int goodsPhotoHeight=0;
		public int GoodsPhotoHeight
		{
			get{ return goodsPhotoHeight;}
			set{ goodsPhotoHeight=value;}
		}

		private bool isFillPhoto=false;
		public bool IsFillPhoto
		{
			get{ return isFillPhoto;}
			set{ isFillPhoto=value;}
		}

		private string fillPhotoColor="";
		public string FillPhotoColor
		{
			get{ return fillPhotoColor;}
			set{ fillPhotoColor=value;}
		}

		private bool isOpenWaterMark=false;
		public bool IsOpenWaterMark
		{
			get{ return isOpenWaterMark ;}
			set{ isOpenWaterMark = value;}
		}

		private WaterType waterType = WaterType.Image ;
		public WaterType WaterType
		{
			get{ return waterType;}
			set{ waterType = value;}
		}

		private string water ="";
		public string WaterString
		{
			get{ return water;}
			set{ water = value;}
		}

		private string waterImage ="";
		public string WaterImage
		{
			get{ return waterImage;}
			set{ waterImage = value;}
		}

		/// <summary>
		/// Digits "0" to "2" map to the bottom row and "3" to "5" to the middle row. Every other
		/// string, including "6" to "8", maps to the top row.
		/// </summary>
		private Utility.VAlign GetVAlign(string position)
		{
			Utility.VAlign vAlign = Utility.VAlign.Top;
			switch(position)
			{
				case "0":
				case "1":
				case "2":
					vAlign = Utility.VAlign.Bottom;
					break;
				case "3":
				case "4":
				case "5":
					vAlign = Utility.VAlign.Center;
					break;
			}
			return vAlign;
		}

		/// <summary>
		/// Positions "1", "4" and "7" are centred and "2", "5" and "8" are left-aligned. Anything
		/// else falls to the right, so "0" is bottom-right and "8" is top-left.
		/// </summary>
		private Utility.Align GetAlign(string position)
		{
			Utility.Align vAlign = Utility.Align.Right;
			switch(position)
			{
				case "1":
				case "4":
				case "7":
					vAlign = Utility.Align.Center;
					break;
				case "2":
				case "5":
				case "8":
					vAlign = Utility.Align.Left;
					break;
			}
			return vAlign;
		}

		private string waterPosition="";
		public string StringPosition
		{
			get{ return waterPosition;}
			set{ waterPosition = value;}
		}

		/// <summary>
		/// For example, StringPosition "4" gives Center here and Center from StringPositionAnign.
		/// </summary>
		public Utility.VAlign StringPositionVAnign
		{
			get{ return GetVAlign(this.StringPosition); }
		}

		public Utility.Align StringPositionAnign
		{
			get{  return GetAlign(this.StringPosition); }
		}

		public Utility.VAlign ImagePositionVAnign
		{
			get{ return GetVAlign(this.ImagePosition); }
		}

		public Utility.Align ImagePositionAnign
		{
			get{ return GetAlign(this.ImagePosition); }
		}

		private string waterImagePosition="";
		public string ImagePosition
		{
			// An empty position is replaced by "1", meaning bottom-centre, and that value is kept.
			get{
				if( waterImagePosition == "" )
					waterImagePosition = "1";
				return waterImagePosition;
			}
			set{
				// Assigning an empty string never clears a position that is already set; it only
				// fills in "1" when none exists.
				if( value!="")
					waterImagePosition = value;
				else if( waterImagePosition == "" )
					waterImagePosition = "1";
			}
		}

		private int waterTransparence=7;
		public int WaterTransparence
		{
			get{ return waterTransparence;}
			set{ waterTransparence = value;}
		}

		private string waterFont="";
		public string WaterFont
		{
			get{ return waterFont;}
			set{ waterFont = value;}
		}

		private Color waterColor = Color.DarkGray;
		public Color WaterColor
		{
			get{ return waterColor;}
			set{ waterColor = value;}
		}

		/// <summary>
		/// Only text 4 to 7 characters long is parsed, such as "#F00" or "#FF0000". A name like
		/// "red" (3 characters), null text, or text that fails to parse all fall back to DarkGray.
		/// </summary>
		public Color GetColorFromHTML(string html)									//转换颜色格式方法
		{
			Color color = Color.DarkGray;
			try
			{
				if( html.Length>3 && html.Length<8 )
					color = System.Drawing.ColorTranslator.FromHtml(html);
			}
			catch{}
			return color;
		}

		public string GetColorToHTML(Color c)										//转换颜色格式方法
		{
			// FromArgb drops the colour name, so the text is always #RRGGBB, which GetColorFromHTML reads.
			string html = System.Drawing.ColorTranslator.ToHtml(Color.FromArgb(c.ToArgb()));
			return html;
		}

		private int waterSize = 30;
		public int WaterSize
		{
			get{ return waterSize;}
			// Only sizes from 11 to 499 are accepted. Other values are silently dropped and the
			// previous size stays.
			set{ if( value > 10 && value < 500 ) waterSize = value;}
		}

		#endregion
	}
}
