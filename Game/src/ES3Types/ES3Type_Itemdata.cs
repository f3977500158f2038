using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	[ES3PropertiesAttribute("codenum", "title", "effecttext", "timetext", "howmany")]
	public class ES3Type_Itemdata : ES3ObjectType
	{
		public static ES3Type Instance = null;

		public ES3Type_Itemdata() : base(typeof(Itemdata))
		{
			Instance = this;
		}

		protected override void WriteObject(object obj, ES3Writer writer)
		{
			var instance = (Itemdata)obj;
			
			writer.WriteProperty("codenum", instance.codenum, ES3Type_string.Instance);
			writer.WriteProperty("title", instance.title, ES3Type_string.Instance);
			writer.WriteProperty("effecttext", instance.effecttext, ES3Type_string.Instance);
			writer.WriteProperty("timetext", instance.timetext, ES3Type_string.Instance);
			writer.WriteProperty("howmany", instance.howmany, ES3Type_double.Instance);
		}

		protected override void ReadObject<T>(ES3Reader reader, object obj)
		{
			var instance = (Itemdata)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "codenum":
						instance.codenum = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "title":
						instance.title = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "effecttext":
						instance.effecttext = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "timetext":
						instance.timetext = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "howmany":
						instance.howmany = reader.Read<System.Double>(ES3Type_double.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}

		protected override object ReadObject<T>(ES3Reader reader)
		{
			var instance = new Itemdata("", "", "", "", 0);
			ReadObject<T>(reader, instance);
			return instance;
		}
	}
}
