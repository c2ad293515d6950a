using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Demo.Lib
{
    public class FileUtil
    {
        /// <summary>
        /// The file's MD5 as lower-case hex.
        /// </summary>
        public static string GetFileMd5(string filePath)
        {
            using (FileStream stream = File.OpenRead(filePath))
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(stream);
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Coroutine: downloads the image at url into texture; fitSize true also sizes the widget
        /// to the image. A failed download leaves the texture as it was.
        /// </summary>
        public static IEnumerator LoadImage(string url, UITexture texture, bool fitSize = false)
        {
            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError("LoadImage " + url + " : " + www.error);
                yield break;
            }
            if (texture == null)
            {
                yield break;
            }
            Texture2D image = www.texture;
            texture.mainTexture = image;
            if (fitSize && image != null)
            {
                texture.width = image.width;
                texture.height = image.height;
            }
        }
    }
}
