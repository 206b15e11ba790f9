// Stand-in for Unity's Standard Assets first-person controller: only whether it is enabled counts here.
using UnityEngine;

public class FPSInputController : MonoBehaviour {
}

public class CharacterMotor : MonoBehaviour {
}
