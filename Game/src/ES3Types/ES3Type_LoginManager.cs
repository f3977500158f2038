using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	[ES3PropertiesAttribute("initialcheck", "ID", "password")]
	public class ES3Type_LoginManager : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_LoginManager() : base(typeof(LoginManager))
		{
			Instance = this;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (LoginManager)obj;
			
			writer.WriteProperty("initialcheck", instance.initialcheck, ES3Type_bool.Instance);
			writer.WriteProperty("ID", instance.ID, ES3Type_string.Instance);
			writer.WriteProperty("password", instance.password, ES3Type_string.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (LoginManager)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "initialcheck":
						instance.initialcheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "ID":
						instance.ID = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					case "password":
						instance.password = reader.Read<System.String>(ES3Type_string.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
