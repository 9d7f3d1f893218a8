/*
 * Names the two link kinds, text (0) and image (1).
 */
namespace FenbeNor.Web.Skin
{
	public enum SkinLinkType
	{
		Text=0,
		Image=1
	}
}
