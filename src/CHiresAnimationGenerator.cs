/*
 * Records a slowed-down frame sequence. F9 slows time and starts a new numbered take, and F10
 * restores normal speed. While recording, each Update saves a high-resolution screenshot whenever
 * a new frame begins, at 30 frames per second of game time.
 */
using UnityEngine;

public class CHiresAnimationGenerator : MonoBehaviour
{
    public CScreenshotMaker _ScreenShotMaker;
    public float _TimeScale = 0.025f;

    bool _Recording;
    float _RecordingTime;
    int _TakeIndex;
    int _ImageIndex;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F9) && _Recording == false)
        {
            Time.timeScale = _TimeScale;
            _Recording = true;
            _RecordingTime = Time.time;
            _ImageIndex = 0;
            _TakeIndex++;
        }
        if (Input.GetKeyDown(KeyCode.F10) && _Recording == true)
        {
            Time.timeScale = 1.0f;
            _Recording = false;
        }

        if (_Recording)
        {
            // Gives the frame number since F9; for example, 0.1 s of elapsed game time gives frame
            // 3.
            int currentIndex = (int)((Time.time - _RecordingTime) * 30);
            if ((currentIndex - _ImageIndex) > 1)
            {
                Debug.LogError("Error, skipping frames!");
            }
            if (currentIndex > _ImageIndex)
            {
                // Each take counts its frames from the start, as F9 resets the index.
                _ImageIndex = currentIndex;
                _ScreenShotMaker.TakeHiResShot(string.Format("Take{0:00}_frame{1:000}", _TakeIndex, _ImageIndex));
            }
        }
    }
}
