using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	[ES3PropertiesAttribute("spawnTime", "spawnWait", "open")]
	public class ES3Type_Inviting : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_Inviting() : base(typeof(Inviting))
		{
			Instance = this;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (Inviting)obj;
			
			writer.WriteProperty("spawnTime", instance.spawnTime, ES3Type_float.Instance);
			writer.WriteProperty("spawnWait", instance.spawnWait, ES3Type_float.Instance);
			writer.WriteProperty("open", instance.open, ES3Type_bool.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (Inviting)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "spawnTime":
						instance.spawnTime = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "spawnWait":
						instance.spawnWait = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "open":
						instance.open = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
