// Stand-in for the Jet OLE DB provider: fills tables from SQLite with the column types Jet gives.
namespace System.Data.OleDb
{
	/// <summary>
	/// 用查询结果填充 DataSet 或 DataTable
	/// </summary>
	public sealed class OleDbDataAdapter
	{
		private readonly OleDbCommand selectCommand;

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			this.selectCommand = selectCommand;
		}

		public int Fill(DataSet dataSet)
		{
			DataTable table = new DataTable("Table");
			selectCommand.Fill(table);
			dataSet.Tables.Add(table);
			return table.Rows.Count;
		}

		public int Fill(DataTable dataTable)
		{
			selectCommand.Fill(dataTable);
			return dataTable.Rows.Count;
		}
	}
}
