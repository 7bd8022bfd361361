// The language change: the settings screen's language list (ServerManager.ChangeLanguage) asks for
// the string table of the language it names.
namespace GameServer
{
	public partial class WebServer
	{
		void RegisterLanguage()
		{
			On((int)PACKET_RCV_OP_CODE.RCV_OPCODE_LANGUAGE_CHANGE, "ChangeLanguage", ChangeLanguage);
		}

		/// <summary>
		/// ServerManager.OnChangeLanguage reads "sthf" (the string table's hash) and, when its cache
		/// holds another table, downloads "sth" from /automake/. The table is that of the language
		/// code "ntc", or of the default language when there is none for it.
		/// </summary>
		void ChangeLanguage(WebRequest request, WebReply reply)
		{
			WithPlayer(request, reply, record =>
			{
				foreach (TableFile table in data.TablesFor(request.Get("ntc")))
				{
					if (table.NameKey != "sth")
						continue;
					reply.Add(table.NameKey, table.FileName);
					reply.Add(table.HashKey, table.Hash);
				}
			});
		}
	}
}
