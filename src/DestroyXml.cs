using UnityEngine;
using System.IO;

/// <summary>
/// On quit, deletes every file under Assets/Saves, a path relative to the working directory.
/// </summary>
public class DestroyXml : MonoBehaviour {

	//supprime tous les fichiers du Dossier Saves Ã  la fermeture du jeu.
	private void OnApplicationQuit(){

		
        DirectoryInfo info = new DirectoryInfo("Assets/Saves/");
        FileInfo[] fileInfo = info.GetFiles("*", SearchOption.AllDirectories);

        foreach (FileInfo file in fileInfo)
        {
			File.Delete(file.FullName);
        }
	}
}
