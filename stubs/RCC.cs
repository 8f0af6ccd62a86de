// Stand-in for the third-party vehicle package's camera and car controller: not the package, and
// it drives nothing. Only the members that the game's scripts use.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCC_CarControllerV3 : MonoBehaviour { }
