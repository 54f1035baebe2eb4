using System.IO;
using UnityEngine;

/// <summary>
/// Screen capture helpers; GetScreenshot reads from the active render target.
/// </summary>
public class Capture
{
    //save a screenshot of the whole screen to a file
    public void SaveScreenshot(string file)
    {
        Application.CaptureScreenshot(file);
    }
    //create a image from a rect of screen, this can be used when you put ui elements(i.e character name) on a character image,
    //and you need the screenshoot of this image for social share
    public Texture2D GetScreenshot(Rect rect)
    {


        // RGB24 drops alpha, and the rect is cut to whole pixels, so 10.7 wide gives a texture 10
        // pixels wide.
        var texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        // ReadPixels reads the current render target, so it should be called after rendering is
        // done, for example at end of frame.
        texture.ReadPixels(rect, 0, 0);
        // Apply uploads the read pixels to the GPU; without it the texture would not show them.
        texture.Apply();
        return texture;
    }
    //get screen shot and save as png to local machine
    public Texture2D GetScreenshotAndSave(Rect rect, string file)
    {
        var texture = GetScreenshot(rect);
        byte[] bytes = texture.EncodeToPNG();

        // Overwrites any existing file at that path; an I/O error is not caught here.
        File.WriteAllBytes(file, bytes);
        
        return texture;
    }
}
