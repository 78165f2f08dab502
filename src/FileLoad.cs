using UnityEngine;
using System.IO;

/// <summary>
/// Paths of the game's data: the folder MaterialName under the working directory holds the system
/// files, the images, the scenario and the save data.
/// </summary>
public static class FileLoad
{
    public static string MaterialName = "GameMaterial";

    /// <summary>
    /// The text file MaterialName/folder/name.txt.
    /// </summary>
    public static FileInfo Filepathinfo(string folder, string name)
    {
        return new FileInfo(MaterialName + "/" + folder + "/" + name + ".txt");
    }

    /// <summary>
    /// The image MaterialName/folder/name.png as a texture that keeps the name.
    /// </summary>
    public static Texture2D LoadTexture2D(string folder, string name)
    {
        Texture2D texture = new Texture2D(1, 1);
        texture.name = name;
        texture.LoadImage(File.ReadAllBytes(MaterialName + "/" + folder + "/" + name + ".png"));
        return texture;
    }

    /// <summary>
    /// The save folder, made when it is missing.
    /// </summary>
    public static string SavePath()
    {
        string path = MaterialName + "/savedata";
        Directory.CreateDirectory(path);
        return path;
    }
}
