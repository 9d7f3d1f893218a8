// PopupCalendar: the date picker the pages create as oCalendarChs (new PopupCalendar(name), Init(), show(input)).
function PopupCalendar(name) {
    this.name = name;
    this.weekDaySting = ["S", "M", "T", "W", "T", "F", "S"];
    this.monthSting = ["1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12"];
    this.oBtnTodayTitle = "Today";
    this.oBtnCancelTitle = "Cancel";
}

PopupCalendar.prototype.Init = function () {
    var self = this;
    this.div = document.createElement("div");
    this.div.style.cssText = "position:absolute;display:none;background:#fff;border:1px solid #999;padding:4px;font-size:12px;z-index:100";
    var add = function () { document.body.appendChild(self.div); };
    if (document.body) add(); else window.attachEvent ? window.attachEvent("onload", add) : window.addEventListener("load", add, false);
};

PopupCalendar.prototype.show = function (input) {
    this.input = input;
    var d = new Date(input.value.replace(/-/g, "/"));
    this.draw(isNaN(d) ? new Date() : d);
    var r = input.getBoundingClientRect();
    this.div.style.left = (r.left + (document.documentElement.scrollLeft || document.body.scrollLeft)) + "px";
    this.div.style.top = (r.bottom + (document.documentElement.scrollTop || document.body.scrollTop)) + "px";
    this.div.style.display = "block";
};

PopupCalendar.prototype.draw = function (d) {
    var y = d.getFullYear(), m = d.getMonth(), n = this.name, i;
    var h = "<div><a href='javascript:" + n + ".move(" + y + "," + (m - 1) + ")'>&lt;</a> " + y + " " + this.monthSting[m] +
        " <a href='javascript:" + n + ".move(" + y + "," + (m + 1) + ")'>&gt;</a></div><table><tr>";
    for (i = 0; i < 7; i++) h += "<td>" + this.weekDaySting[i] + "</td>";
    h += "</tr><tr>";
    var first = new Date(y, m, 1).getDay(), days = new Date(y, m + 1, 0).getDate();
    for (i = 0; i < first; i++) h += "<td></td>";
    for (i = 1; i <= days; i++) {
        h += "<td><a href='javascript:" + n + ".pick(" + y + "," + (m + 1) + "," + i + ")'>" + i + "</a></td>";
        if ((first + i) % 7 == 0) h += "</tr><tr>";
    }
    var t = new Date();
    h += "</tr></table><a href='javascript:" + n + ".pick(" + t.getFullYear() + "," + (t.getMonth() + 1) + "," + t.getDate() + ")'>" + this.oBtnTodayTitle +
        "</a> <a href='javascript:" + n + ".hide()'>" + this.oBtnCancelTitle + "</a>";
    this.div.innerHTML = h;
};

PopupCalendar.prototype.move = function (y, m) { this.draw(new Date(y, m, 1)); };
PopupCalendar.prototype.pick = function (y, m, d) { this.input.value = y + "-" + m + "-" + d; this.hide(); };
PopupCalendar.prototype.hide = function () { this.div.style.display = "none"; };
