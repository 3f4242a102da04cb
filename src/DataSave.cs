using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The player's save, kept as XML under Application.persistentDataPath. ProgressData holds the
/// stars and bestScores the fewest clicks of each cleared level, in level order.
/// </summary>
public class DataSave
{
	public static DataSave ds;

	public bool gameEnded = false;
	public int hints = 0;
	public int winsCount = 0;
	public List<int> ProgressData = new List<int>();
	public List<int> bestScores = new List<int>();

	static string FilePath()
	{
		return Path.Combine(Application.persistentDataPath, "save.xml");
	}

	/// <summary>
	/// No file gives an empty save.
	/// </summary>
	public static void Load()
	{
		ds = new DataSave();
		if (!File.Exists(FilePath())) return;
		using (FileStream stream = File.OpenRead(FilePath()))
		{
			ds = (DataSave)new XmlSerializer(typeof(DataSave)).Deserialize(stream);
		}
	}

	public static void Save()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		using (FileStream stream = File.Create(FilePath()))
		{
			new XmlSerializer(typeof(DataSave)).Serialize(stream, ds);
		}
	}
}
