// HtmlEditor toolbar: a button runs its action, or the browser command it names, on its editor.
function FTB_Button(id, commandIdentifier, customAction, customStateQuery, htmlModeEnabled, customEnabled) {
	this.id = id;
	this.commandIdentifier = commandIdentifier;
	this.customAction = customAction;
	this.ftb = null;
}
FTB_Button.prototype.Init = function () {
	var button = this, td = document.getElementById(this.id);
	if (!td) return;
	td.style.cursor = 'pointer';
	td.onclick = function () {
		try {
			if (button.customAction) button.customAction.call(button);
			else button.ftb.ExecuteCommand(button.commandIdentifier);
		} catch (e) { }
	};
};
function FTB_DropDownList(id, commandIdentifier, customAction, customStateQuery, customEnabled) {
	this.id = id;
	this.commandIdentifier = commandIdentifier;
	this.customAction = customAction;
	this.ftb = null;
}
FTB_DropDownList.prototype.Init = function () {
	var item = this;
	this.list = document.getElementById(this.id);
	if (!this.list) return;
	this.list.onchange = function () {
		try {
			if (item.customAction) item.customAction.call(item);
			else item.ftb.ExecuteCommand(item.commandIdentifier, item.list.options[item.list.selectedIndex].value);
		} catch (e) { }
		item.list.selectedIndex = 0;
	};
};
