// Stand-in for _2dxFX_Additive (2DxFX sprite effects asset): the additive flash component the game
// adds to a sprite and enables or disables; nothing is drawn, so it only keeps its enabled state.
using UnityEngine;

public class _2dxFX_Additive : MonoBehaviour
{
}
