using UnityEngine;
using UnityEngine.SceneManagement;
using ES3Types;

namespace ES3Types
{
	[ES3PropertiesAttribute("boxcheck", "opencheck", "caramelcheck", "setcheck", "qline", "level", "speed", "employee", "satisfaction", "floorstartspace", "priceoption", "price", "skill", "modenum", "floorspace", "totalvisit", "totaldone", "totalgohome", "autoin", "waitingpointx", "waitingpointy", "liftx", "distance", "waitdr", "salingcheck", "want", "done")]
	public class ES3Type_Info : ES3ComponentType
	{
		public static ES3Type Instance = null;

		public ES3Type_Info() : base(typeof(Info))
		{
			Instance = this;
		}

		protected override void WriteComponent(object obj, ES3Writer writer)
		{
			var instance = (Info)obj;
			
			writer.WriteProperty("boxcheck", instance.boxcheck, ES3Type_bool.Instance);
			writer.WriteProperty("opencheck", instance.opencheck, ES3Type_bool.Instance);
			writer.WriteProperty("caramelcheck", instance.caramelcheck, ES3Type_bool.Instance);
			writer.WriteProperty("setcheck", instance.setcheck, ES3Type_bool.Instance);
			writer.WriteProperty("qline", instance.qline, ES3Type_int.Instance);
			writer.WriteProperty("level", instance.level, ES3Type_int.Instance);
			writer.WriteProperty("speed", instance.speed, ES3Type_float.Instance);
			writer.WriteProperty("employee", instance.employee, ES3Type_int.Instance);
			writer.WriteProperty("satisfaction", instance.satisfaction, ES3Type_float.Instance);
			writer.WriteProperty("floorstartspace", instance.floorstartspace, ES3Type_float.Instance);
			writer.WriteProperty("priceoption", instance.priceoption, ES3Type_float.Instance);
			writer.WriteProperty("price", instance.price, ES3Type_double.Instance);
			writer.WriteProperty("skill", instance.skill, ES3Type_float.Instance);
			writer.WriteProperty("modenum", instance.modenum, ES3Type_float.Instance);
			writer.WriteProperty("floorspace", instance.floorspace, ES3Type_float.Instance);
			writer.WriteProperty("totalvisit", instance.totalvisit, ES3Type_int.Instance);
			writer.WriteProperty("totaldone", instance.totaldone, ES3Type_int.Instance);
			writer.WriteProperty("totalgohome", instance.totalgohome, ES3Type_int.Instance);
			writer.WriteProperty("autoin", instance.autoin, ES3Type_int.Instance);
			writer.WriteProperty("waitingpointx", instance.waitingpointx, ES3Type_float.Instance);
			writer.WriteProperty("waitingpointy", instance.waitingpointy, ES3Type_float.Instance);
			writer.WriteProperty("liftx", instance.liftx, ES3Type_float.Instance);
			writer.WriteProperty("distance", instance.distance, ES3Type_float.Instance);
			writer.WriteProperty("waitdr", instance.waitdr, ES3Type_bool.Instance);
			writer.WriteProperty("salingcheck", instance.salingcheck, ES3Type_bool.Instance);
			writer.WriteProperty("want", instance.want, ES3Type_bool.Instance);
			writer.WriteProperty("done", instance.done, ES3Type_bool.Instance);
		}

		protected override void ReadComponent<T>(ES3Reader reader, object obj)
		{
			var instance = (Info)obj;
			foreach(string propertyName in reader.Properties)
			{
				switch(propertyName)
				{
					
					case "boxcheck":
						instance.boxcheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "opencheck":
						instance.opencheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "caramelcheck":
						instance.caramelcheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "setcheck":
						instance.setcheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "qline":
						instance.qline = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "level":
						instance.level = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "speed":
						instance.speed = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "employee":
						instance.employee = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "satisfaction":
						instance.satisfaction = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "floorstartspace":
						instance.floorstartspace = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "priceoption":
						instance.priceoption = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "price":
						instance.price = reader.Read<System.Double>(ES3Type_double.Instance);
						break;
					case "skill":
						instance.skill = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "modenum":
						instance.modenum = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "floorspace":
						instance.floorspace = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "totalvisit":
						instance.totalvisit = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "totaldone":
						instance.totaldone = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "totalgohome":
						instance.totalgohome = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "autoin":
						instance.autoin = reader.Read<System.Int32>(ES3Type_int.Instance);
						break;
					case "waitingpointx":
						instance.waitingpointx = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "waitingpointy":
						instance.waitingpointy = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "liftx":
						instance.liftx = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "distance":
						instance.distance = reader.Read<System.Single>(ES3Type_float.Instance);
						break;
					case "waitdr":
						instance.waitdr = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "salingcheck":
						instance.salingcheck = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "want":
						instance.want = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					case "done":
						instance.done = reader.Read<System.Boolean>(ES3Type_bool.Instance);
						break;
					default:
						reader.Skip();
						break;
				}
			}
		}
	}
}
