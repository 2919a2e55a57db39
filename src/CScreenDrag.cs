using UnityEngine;

public class CScreenDrag : MonoBehaviour
{
}
