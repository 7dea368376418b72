/*
 * Saves an object of this class or a subclass to a file with BinaryFormatter and loads it back.
 * GetObjectData writes every public field of the runtime type by name, but the deserialization
 * constructor reads back only dataVersion. Both directions use VersionDeserializationBinder, which
 * looks each stored type up in the running assembly.
 */
using System.Runtime.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.Reflection;

[Serializable()]
public class SaveableData : ISerializable
{
	public string dataVersion = "0.0.0";
	
	public SaveableData(){}
	
	// The special constructor is used to deserialize values. 
	public SaveableData(SerializationInfo initData, StreamingContext streamContext){
		dataVersion = (string)initData.GetValue("dataVersion" , typeof(string));
	}

	public virtual void GetObjectData(SerializationInfo objInfo, StreamingContext streamContext){
		
		// GetFields() with no flags returns public fields only, inherited ones included, so a
		// subclass's public fields are saved without overriding this method.
		FieldInfo[] fInfo = this.GetType().GetFields();
		
		foreach (FieldInfo currFInfo in fInfo){
			try{
				objInfo.AddValue(currFInfo.Name ,currFInfo.GetValue(this));
			}catch(SerializationException sException){
				UnityEngine.Debug.Log(sException.Message);
			}
		}
	}
	
	public void saveToFile( string filePath ){
		
		using Stream stream = File.Open(filePath, FileMode.Create); 
		BinaryFormatter formatter = new BinaryFormatter();
		formatter.Binder = new VersionDeserializationBinder();
		formatter.Serialize(stream,this);
		stream.Close();
	}
	
	public static SaveableData LoadFromFile( string filePath ){
		// The cast throws InvalidCastException when the file holds another type; loadFromFile
		// returns the object uncast.
		return (SaveableData)loadFromFile(filePath);
	}
	
	public static object loadFromFile( string filePath ){
		
		using Stream stream = File.Open(filePath, FileMode.Open);    
		BinaryFormatter bformatter = new BinaryFormatter();
		bformatter.Binder = new VersionDeserializationBinder();
		object thisData = bformatter.Deserialize(stream);
		stream.Close();
		return thisData;
		
	}
}

public sealed class VersionDeserializationBinder : SerializationBinder { 
    public override Type BindToType( string assemblyName, string typeName ) { 
       if ( !string.IsNullOrEmpty( assemblyName ) && !string.IsNullOrEmpty( typeName ) ) { 
            Type typeToDeserialize = null; 
              
            // The recorded assembly name is discarded, so types resolve only in the running
            // assembly; a name not found there gives null from Type.GetType.
            assemblyName = Assembly.GetExecutingAssembly().FullName; 
 
            // The following line of code returns the type. 
            typeToDeserialize = Type.GetType( String.Format( "{0}, {1}", typeName, assemblyName ) ); 
             
            return typeToDeserialize; 
        } 
      
        return null; 
    } 
} 
