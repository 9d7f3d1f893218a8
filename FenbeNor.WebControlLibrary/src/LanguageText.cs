/*
 * Holds the editor's toolbar captions as static tables of three-language strings, with one table
 * per toolbar group. Each table is a jagged array. Each row is one caption, and its three columns
 * give simplified Chinese, traditional Chinese and English, the same order as the Language enum
 * members. A caption is read by row and then by column; for example, FontBar[2][2] yields "Size".
 */
namespace FenbeNor.WebControlLibrary
{
	/// <summary>
	/// Only static fields are declared, so the arrays are built once when the type is initialized.
	/// Because they are public and mutable, an entry changed by one caller is seen by every other
	/// reader in the assembly.
	/// </summary>
	internal class  LanguageText
	{
							/// <summary>
							/// Row indexes are positional, so inserting or reordering a row shifts
							/// every later index and changes which caption a numeric lookup
							/// returns.
							/// </summary>
							public static string[][] FontBar={
								new string[3]{"段落","段落","Paragraph"},
								new string[3]{"字体","字體","Font"},
								new string[3]{"大小","大小","Size"},
								new string[3]{"字体颜色","字體顔色","Color"},
								new string[3]{"字体颜色","字體顔色","Fore Color Picker"},
								new string[3]{"背景色","背景色","Background Color"},
								new string[3]{"背景色","背景色","Background Color Picker"},
							};
							/// <summary>
							/// Each inner array must keep exactly three entries, because reading
							/// column 2 on a shorter row would throw IndexOutOfRangeException.
							/// </summary>
							public static string[][] CommStyleBar={
								new string[3]{"加粗","加粗","Bold"},
								new string[3]{"斜体","斜体","Italic"},
								new string[3]{"下划线","下划綫","Underline"},
								new string[3]{"删除线","刪除綫","StrikeThrough"},
								new string[3]{"上标","上標","Superscript"},
								new string[3]{"下标","下標","Subscript"},
								new string[3]{"移除样式","移除樣式","Remove All Formatting"},
							};
							/// <summary>
							/// This is the largest table, with eleven rows, so valid row indexes
							/// run from 0 to 10.
							/// </summary>
							public static string[][] SnapBar={
								new string[3]{"左对齐","左對齊","Justify Left"},
								new string[3]{"右对齐","有對齊","Justify Right"},
								new string[3]{"居中对齐","居中對齊","Justify Center"},
								new string[3]{"两端对齐","兩端對齊","Justify Full"},
								new string[3]{"符号项目列表","符號項目列表","Bulled List"},
								new string[3]{"数字项目列表","數字項目類表","Numbered List"},
								new string[3]{"增加缩进","增加縮進","Indent"},
								new string[3]{"减少缩进","減少縮進","Outdent"},
								new string[3]{"添加链接","添加鏈接","Create Link"},
								new string[3]{"删除链接","刪除圖片","Remove Link"},
								new string[3]{"插入图片","插入圖片","Insert Image"},
							};
							public static string[][] OptionBar={
								new string[3]{"剪切","剪切","Cut"},
								new string[3]{"复制","複製","Copy"},
								new string[3]{"粘贴","粘貼","Paste"},
								new string[3]{"清空","清空","Delete"},
								new string[3]{"撤销","撤銷","Undo"},
								new string[3]{"重做","重做","Redo"},
								new string[3]{"打印","打印","Print"},
							};
							public static string[][] SpecialCharBar={
								new string[3]{"特殊符号","特殊符號","Symbols"},
								new string[3]{"样式","樣式","Styles"},
								new string[3]{"插入代码","插入代碼","Insert Html"},
							};
							public static string[][] InsertBar={
								new string[3]{"插入水平线" ,"插入水平綫" ,"Insert Rule" },
								new string[3]{"插入日期" ,"插入日期" ,"Insert Date" },
								new string[3]{"插入时间" ,"插入時間" ,"Insert Time" },
							};
							/// <summary>
							/// Eight captions for table editing: row 0 inserts a table, and the
							/// remaining rows act on rows and columns.
							/// </summary>
							public static string[][] TableBar={
								new string[3]{"插入表格","插入表格","Insert Table"},
								new string[3]{"编辑表格" ,"編輯表格" ,"Edit Table" },
								new string[3]{"行前插入一行" ,"行前插入一行" ,"Insert Row After" },
								new string[3]{"行后插入一行" ,"行后插入一行" ,"Insert Row Before" },
								new string[3]{"删除行" ,"刪除行" ,"Delete Row" },
								new string[3]{"列前插入一列" ,"列前插入一行" ,"Insert Column After" },
								new string[3]{"列后插入一列" ,"列后插入一行" ,"Insert Column Before" },
								new string[3]{"删除列" ,"刪除列" ,"Delete Column"},
							};
							public static string[][] FormBar={
								new string[3]{"插入表单"	, "插入表單","Insert Form"	 },
								new string[3]{"插入文本框"	, "插入文本框","Insert TextBox"   },
								new string[3]{"插入文本域"	, "插入文本域","Insert TextArea"  },
								new string[3]{"插入单选框"	, "插入單選框","Insert Radio Button"   },
								new string[3]{"插入复选框"	, "插入復選框","Insert CheckBox" },
								new string[3]{"插入下拉框"	, "插入下拉框","Insert Select"  },
								new string[3]{"插入按钮"	, "插入按鈕","Insert Button" },
							};
							/// <summary>
							/// Several rows end with a trailing comma inside the initializer, which
							/// C# allows without adding an element, so each row still holds three
							/// strings.
							/// </summary>
							public static string[][] OtherOptionBar={
								new string[3]{"插入图片"	, "插入圖片","Insert Image From Gallery",},
								new string[3]{"预览"	, "預覽","Preview Window",},
								new string[3]{"全选"	, "全選","Select All"},
								new string[3]{"删除Word代码"	, "刪除Word代碼","Clean MS Word HTML"},
								new string[3]{"编辑标签样式"	, "編輯標簽樣式","Edit Nearest Element Style"},
								new string[3]{"拼写检查"	, "拼寫檢查","Net Spell Check",},
							};
	}
}
