// Stand-in for the SelteRio camera-capture plug-in (a device camera, not rebuilt): it reads the photo
// stored for an id as <persistentDataPath>/<id>.png, and gives null when there is none.
using System.IO;
using UnityEngine;

namespace SelteRio
{
    public class UnityCameraCapture
    {
        public static Texture2D GetStoredTextureById(string id)
        {
            string file = Path.Combine(Application.persistentDataPath, id + ".png");
            if (!File.Exists(file)) return null;
            Texture2D texture = new Texture2D(2, 2);
            texture.name = file;
            texture.LoadImage(File.ReadAllBytes(file));
            return texture;
        }
    }
}
