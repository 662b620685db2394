// Stand-in for the FPS kit: only the members that PlayerHUD reads.
using UnityEngine;

public class DamageManager : MonoBehaviour
{
    public int hp;
}

public class GunHanddle : MonoBehaviour
{
    public Gun CurrentGun;
}

public class Gun
{
    public int Clip, ClipSize;
}

public static class MouseLock
{
    public static bool MouseLocked = true;
}
