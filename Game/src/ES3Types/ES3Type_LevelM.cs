using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	[ES3PropertiesAttribute("theatherlevel", "mylevel", "signchange", "signchange2", "mylevelpoint", "firstcheck")]
	public class ES3Type_LevelM : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_LevelM() : base(typeof(LevelM))
		{
			Instance = this;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (LevelM)obj;
			
			writer.WriteProperty("theatherlevel", instance.theatherlevel, ES3Type_int.Instance);
			writer.WriteProperty("mylevel", instance.mylevel, ES3Type_int.Instance);
			writer.WriteProperty("signchange", instance.signchange, ES3Type_int.Instance);
			writer.WriteProperty("signchange2", instance.signchange2, ES3Type_int.Instance);
			writer.WriteProperty("mylevelpoint", instance.mylevelpoint, ES3Type_int.Instance);
			writer.WriteProperty("firstcheck", instance.firstcheck, ES3Type_bool.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (LevelM)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "theatherlevel":
						instance.theatherlevel = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "mylevel":
						instance.mylevel = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "signchange":
						instance.signchange = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "signchange2":
						instance.signchange2 = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "mylevelpoint":
						instance.mylevelpoint = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "firstcheck":
						instance.firstcheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
