/*
 * Empty component that also runs in the editor's edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MaterialSpriteList : MonoBehaviour 
{
}
