using System;

namespace FenbeNor.Components.Business.Control {
    /// <summary>
    /// 页面控制信息的控件 (CYVORIA_Control): the same fields as Attribute, kept in its own table.
    /// </summary>
    public class BasicControl : Attribute {
        public BasicControl() {
        }

        public BasicControl(int id) {
            dataRow = Provider.GetControlOfUserControl(id);
            InitData(dataRow);
        }

        public override bool Insert() {
            return Provider.ControlOfUserControlInsert(this);
        }

        public override bool Update() {
            return Provider.ControlOfUserControlUpdate(this);
        }

        public override bool Delete(int id) {
            return Provider.ControlOfUserControlDelete(id);
        }
    }
}
