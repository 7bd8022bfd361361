// The game tables: GET /automake/NAME answers a table's text, the bytes whose MD5 the login info
// reply gives as the table's hash (ServerManager.OnGetInfo downloads each table to
// TempTable.cache). With its encryption switch on, the client checks the MD5 and gunzips the file;
// with it off (the host's setting), it reads the file as plain text: the setting TableGzip of
// Server.txt says which the server sends.
using System.Net;
using System.Text;

namespace GameServer
{
	public partial class WebServer
	{
		void ServeTable(HttpListenerContext context, string name)
		{
			Log.Line("web", "<- GET /automake/" + name);
			TableFile table;
			if (!data.TablesByFile.TryGetValue(name, out table))
			{
				Log.Line("web", "-> no table " + name);
				Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
				return;
			}
			Log.Line("web", "-> table " + name + ", " + table.Bytes.Length + " bytes, md5 " + table.Hash);
			Send(context, 200, "application/octet-stream", table.Bytes);
		}
	}
}
