/*
 * Saves and loads Timeline recordings as binary .rec files under
 * persistentDataPath/records/subfolder. The layout is a float version and an entry count, then for
 * each entry a timestamp and element count, and for each element its GameObject name, attribute
 * count and key plus tagged value pairs. readTimeline matches each element by name through
 * GameObject.Find, which returns only active objects, and skips names with no RecordableUIElement.
 * instance reuses an existing serializer or creates one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class TimelineSerializer : MonoBehaviour {

	private static TimelineSerializer _instance;

	// check acceptance of files
	private static readonly float version=1.0f;

	public static TimelineSerializer instance {
		get {
			if(_instance==null) {
				_instance = FindObjectOfType(typeof(TimelineSerializer)) as TimelineSerializer;
				if(_instance==null) {
					GameObject obj = new GameObject("TimelineSerializer");
					_instance = obj.AddComponent<TimelineSerializer>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// An empty subfolder gives ".../records/", and "abc" gives ".../records/abc/".
	/// </summary>
	private static string getRecordsFolder(string subfolder=""){
		if(subfolder.Length!=0){
			subfolder=subfolder+"/";
		}
		return Application.persistentDataPath+"/records/"+subfolder;
	}
	
	public static string[] getRecordFiles(string subFolder){
		if(Directory.Exists(getRecordsFolder(subFolder))){
			// Returns full paths of the .rec files, or an empty array if the folder does not
			// exist.
			return Directory.GetFiles(getRecordsFolder(subFolder),"*.rec");
		}
		return new string[0];
	}

	public static int getRecordFilesCount(string subfolder){
		return getRecordFiles(subfolder).Length;
	}

	public string writeTimeline(string subfolder,string name,Timeline timeline){

		name+=".rec";
		string path=getRecordsFolder(subfolder);
		if(!Directory.Exists(path)){
			Directory.CreateDirectory(path);
		}
		// CreateNew throws if the file already exists, so each name can be written only once.
		FileStream file=new FileStream(path+name,FileMode.CreateNew);
		BinaryWriter bWriter=new BinaryWriter(file);
		bWriter.Write(version);
		bWriter.Write(timeline.Count);
		foreach(KeyValuePair<float,Dictionary<RecordableUIElement,Dictionary<string,object>>> kvp in timeline){
			bWriter.Write(kvp.Key);
			bWriter.Write(kvp.Value.Count);
			Dictionary<RecordableUIElement,Dictionary<string,object>> dictByElements=kvp.Value;

			foreach(KeyValuePair<RecordableUIElement,Dictionary<string,object>> kvp2 in dictByElements){
				bWriter.Write(kvp2.Key.name);
				bWriter.Write(kvp2.Value.Count);
				foreach(KeyValuePair<string,object> kvp3 in kvp2.Value){
					bWriter.Write(kvp3.Key);
					writeAttribute(bWriter,kvp3.Value);
				}
			}
		}
		bWriter.Close();
		file.Close();

		// Returns only the file name with its extension, not the full path.
		return name;
	}

	public Timeline readTimeline(string subfolder, string name){

		// ".rec" is appended if missing, and a name with no "/" is resolved inside the records
		// folder, so full paths pass through unchanged.
		if(name.IndexOf(".rec")==-1){
			name+=".rec";
		}
		if(name.IndexOf("/")==-1){
			name=getRecordsFolder(subfolder)+name;
		}
		if(File.Exists(name)){
			Timeline timeline=new Timeline();
			using FileStream fStream=new FileStream(name,FileMode.Open);
			using BinaryReader bReader=new BinaryReader(fStream);
			float version=bReader.ReadSingle();
			int numTimelineEntries=bReader.ReadInt32();
			for(int i=0;i<numTimelineEntries;i++){
				float timestamp=bReader.ReadSingle();
				int numAttributeListsInTimelineEntry=bReader.ReadInt32();
				for(int j=0;j<numAttributeListsInTimelineEntry;j++){
					string objname=bReader.ReadString();
					int numAttributeslistInEntry=bReader.ReadInt32();
					Dictionary<string,object> attributeList=new Dictionary<string, object>();
					for(int k=0;k<numAttributeslistInEntry;k++){
						string key=bReader.ReadString();
						object data=readAttribute(bReader);
						attributeList.Add(key,data);
					}
					// find element..
					GameObject obj=GameObject.Find(objname);
					if(obj!=null){
						RecordableUIElement element=obj.GetComponent<RecordableUIElement>();
						if(element!=null){
							timeline.createChangeInTimeline(timestamp,element,attributeList,0);
						}
					}
				}
			}
			bReader.Close();
			fStream.Close();
			return timeline;
		}
		// Returns null when the file does not exist.
		return null;
	}

	/// <summary>
	/// Writes a type tag string followed by the value, for float, int, bool and string.
	/// </summary>
	private void writeAttribute(BinaryWriter bWriter,object obj){
		if(obj is float){
			bWriter.Write("float");
			bWriter.Write((float)obj);
		}
		else if(obj is int){
			bWriter.Write("int");
			bWriter.Write((int)obj);
		}
		else if(obj is bool){
			bWriter.Write("bool");
			bWriter.Write((bool)obj);
		}
		else if(obj is string){
			bWriter.Write("string");
			bWriter.Write((string)obj);
		}
	}

	/// <summary>
	/// Reads the tag and the matching value; an unrecognised tag returns null without reading
	/// further.
	/// </summary>
	private object readAttribute(BinaryReader reader){
		string type=reader.ReadString();
		switch(type){
		case "float":
			return reader.ReadSingle();
		case "int":
			return reader.ReadInt32();
		case "bool":
			return reader.ReadBoolean();
		case "string":
			return reader.ReadString();
		}
		return null;
	}
}
