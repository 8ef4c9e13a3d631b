/*
 * Abstract base requiring subclasses to accept an integer damage amount.
 */
using UnityEngine;

public abstract class PropertiesBase:MonoBehaviour
{
    public abstract void RecvDamage(int hurtData);
}
