/*
 * Keeps per-level progress in a static 19-entry array shared with the stage scenes, loaded from
 * and saved to LevelInformation.xml. StageDisplayer shows -1 as locked, 0 as open and 1 to 3 as
 * stars.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

public class LevelSaveLoad : MonoBehaviour {
	public static int[] levelInfo=new int[19];
	public static int maxLevel;
	void Awake(){
		LoadXML ();
	}
	public static void SaveXML(){
		XmlSerializer serializer=new XmlSerializer(typeof(int[]));
		using(var stream=new FileStream(Application.persistentDataPath+"/LevelInformation.xml",FileMode.Create)){
			int[] temp=new int[19];
			for(int i=0;i<19;i++){
				temp[i]=levelInfo[i];
			}
			
			serializer.Serialize (stream, temp);
		}
	}
	public static void LoadXML(){
		if (File.Exists (Application.persistentDataPath + "/LevelInformation.xml")) {
						XmlSerializer serializer = new XmlSerializer (typeof(int[]));
						using(var stream = new FileStream (Application.persistentDataPath + "/LevelInformation.xml", FileMode.Open)){
							int[] container=(int[])serializer.Deserialize (stream);
							for(int i=0;i<19;i++){
								levelInfo[i]=container[i];
								// maxLevel ends as the last index whose entry is 0 while the entry
								// before it is above 0; for [3, 2, 0, -1, ...] it is 2.
								if(i>0 && levelInfo[i]==0 && levelInfo[i-1]>0)
									maxLevel=i;
							}
						}
				}
				else{
					levelInfo[0]=0;
					// With no save file, only the first level is open. The loop bound is
					// StageSceneButtons.totalLevel, so while that is still 0, no entry is set to
					// -1.
					for(int i=1;i<StageSceneButtons.totalLevel;i++){
						levelInfo[i]=-1;
					}
				}
	}
}
