using UnityEngine;

public class FUIEditorGrid : MonoBehaviour
{
}
