/*
 * After the frame renders, captures a centered crop of the screen and keeps it as a texture and a
 * sprite. It can also write the crop as a PNG without overwriting older shots, and it reports the
 * saved file name through a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ScreenShotAndSave : UFSingleton<ScreenShotAndSave>
{
    #region Variables
    public Sprite lastScreenShot;
    public Texture2D texture;
    #endregion

    #region Events
    public static event Action<string> _OnScreenShotFinish;
    #endregion

    #region LifeCycle

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// 截屏
    /// </summary>
    public void ScreenShot(Vector2 offset, bool saveLocal, Action<String> callback = null)
    {
        // The callback is stored in a shared static event, so a second call before the first
        // capture finishes replaces it, and both captures report to the newer callback.
        _OnScreenShotFinish = callback;
        StartCoroutine(_ScreenShot(offset, saveLocal));
    }

    /// <summary>
    /// 截屏协程
    /// </summary>
    /// <returns></returns>
    IEnumerator _ScreenShot(Vector2 offset, bool saveLocal)
    {

        yield return new WaitForEndOfFrame();
        // The crop is a third of the screen wide with a 5:3 ratio. On 1920x1080 that is 640x384,
        // starting at (640, 348), and offset shifts it by fractions of the screen size.
        int width = Screen.width / 3;
        int height = width * 3 / 5;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(Screen.width / 2f - width / 2 + offset.x * Screen.width, Screen.height / 2f - height / 2 + offset.y * Screen.height,
            width, height),
            0, 0);
        tex.Apply();
        // The previous texture and sprite are destroyed before being replaced, so repeated
        // captures do not keep the old ones in memory.
        Destroy(texture);
        Destroy(lastScreenShot);
        texture = tex;
        lastScreenShot = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));

        if (saveLocal)
        {
            //保存
            string savePath = Application.streamingAssetsPath + "/ScreenShots/";
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            string saveName = "ScreenShot";

            byte[] bytes = tex.EncodeToPNG();

            int index = 0;
            bool isExist = true;

            // Probes ScreenShot.png, then ScreenShot(1).png, ScreenShot(2).png and so on, and uses
            // the first name not yet on disk.
            while (true)
            {
                if (index == 0)
                {
                    isExist = File.Exists(savePath + saveName + ".png");
                }
                else
                {
                    isExist = File.Exists(savePath + saveName + "(" + index + ")" + ".png");
                }
                if (!isExist)
                {
                    if (index != 0)
                    {
                        saveName = saveName + "(" + index + ")";
                    }
                    break;

                }
                index++;
            }

            File.WriteAllBytes(savePath + saveName + ".png", bytes);

            if (_OnScreenShotFinish != null)
            {
                _OnScreenShotFinish(saveName + ".png");
            }

        }
        else
        {
            // Without saving, the callback receives string.Empty instead of a file name.
            if (_OnScreenShotFinish != null)
            {
                _OnScreenShotFinish(string.Empty);
            }
        }
    }
    #endregion

}
