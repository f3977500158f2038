/*
 * Saves and loads six NetworkM fields through ES3: firstcheck as a bool, dataid and nickname as
 * strings, and the three stamp fields as ints. WriteComponent writes each field under a key equal
 * to its name. ReadComponent walks the stored keys and assigns the ones it knows back to the
 * component. The key strings and each field's ES3Type must agree across the attribute, the writer
 * and the reader. The static Instance is set when this type is constructed, and
 * ES3Type_NetworkMArray passes it on as its element type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	[ES3PropertiesAttribute("firstcheck", "dataid", "nickname", "mytimestamp", "every10mstamp", "quittimestamp")]
	public class ES3Type_NetworkM : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_NetworkM() : base(typeof(NetworkM))
		{
			Instance = this;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (NetworkM)obj;
			
			writer.WriteProperty("firstcheck", instance.firstcheck, ES3Type_bool.Instance);
			writer.WriteProperty("dataid", instance.dataid, ES3Type_string.Instance);
			writer.WriteProperty("nickname", instance.nickname, ES3Type_string.Instance);
			writer.WriteProperty("mytimestamp", instance.mytimestamp, ES3Type_int.Instance);
			writer.WriteProperty("every10mstamp", instance.every10mstamp, ES3Type_int.Instance);
			writer.WriteProperty("quittimestamp", instance.quittimestamp, ES3Type_int.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (NetworkM)obj;
			// Keys are matched by name, so their stored order does not matter, and a key absent
			// from the data leaves that field unchanged.
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "firstcheck":
						instance.firstcheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "dataid":
						instance.dataid = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "nickname":
						instance.nickname = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "mytimestamp":
						instance.mytimestamp = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "every10mstamp":
						instance.every10mstamp = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "quittimestamp":
						instance.quittimestamp = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
