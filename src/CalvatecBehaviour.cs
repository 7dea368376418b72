/// <summary>
/// Base MonoBehaviour with a log helper that prints only in debug builds, and a file path builder
/// under persistent data storage.
/// </summary>
public class CalvatecBehaviour : UnityEngine.MonoBehaviour {

	public void debugOut( string inMessage, UnityEngine.GameObject inGameObject = null ) {

		if( UnityEngine.Debug.isDebugBuild ) {
			UnityEngine.Debug.Log(inMessage,inGameObject);
		}
	}
	
	public string makeDataFilePath(string inFileName){
		return ( UnityEngine.Application.persistentDataPath  + "/" + inFileName );
	}
}
