/*
 * Empty MonoBehaviour that BulletBase derives from as a shared base.
 */
using UnityEngine;

public class ArticleBase : MonoBehaviour
{
   
}
