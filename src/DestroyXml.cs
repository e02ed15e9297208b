using UnityEngine;
using System.IO;

/// <summary>
/// On quit, deletes every file under Application.dataPath/Saves.
/// </summary>
public class DestroyXml : MonoBehaviour {

	//supprime tous les fichiers du Dossier Saves à la fermeture du jeu.
	private void OnApplicationQuit(){

		
        DirectoryInfo info = Directory.CreateDirectory(Application.dataPath + "/Saves/");
        FileInfo[] fileInfo = info.GetFiles("*", SearchOption.AllDirectories);

        foreach (FileInfo file in fileInfo)
        {
			File.Delete(file.FullName);
        }
	}
}
