// HtmlEditor (FenbeNor.WebControlLibrary): shared helpers and the constants its start script passes.
var FTB_API = {};
var FTB_BREAK_P = 0, FTB_PASTE_DEFAULT = 0, FTB_TAB_INSERTSPACES = 0;
var FTB_MODE_HTML = 0, FTB_MODE_DESIGN = 1;
function FTB_AddEvent(obj, name, fn) {
	if (obj.addEventListener) obj.addEventListener(name, fn, false);
	else if (obj.attachEvent) obj.attachEvent('on' + name, fn);
}
// Copies every editor's design view into its textarea; called before the form is sent.
function FTB_StoreAll() {
	for (var id in FTB_API) if (FTB_API[id] && FTB_API[id].StoreHtml) FTB_API[id].StoreHtml();
}
