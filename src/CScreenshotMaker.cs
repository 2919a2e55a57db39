/*
 * Screenshot entry point whose TakeHiResShot only logs that screenshots need the standalone
 * platform.
 */
using UnityEngine;

public class CScreenshotMaker : MonoBehaviour
{
    private bool takeHiResShot = false;
    private int _Index;
    private string _Name;

    public int resWidth = 2550; 
    public int resHeight = 3300;

    public void TakeHiResShot (string name)
    {
        Debug.Log("ERROR: Screenshots available only for standalone platform!");
    }
}
