/// <summary>
/// What an EnemyCar is: an ordinary car, a police car or a plane.
/// </summary>
public enum EnemyMode {
	Car, Police, Plane
}

/// <summary>
/// How the player steers: keyboard axes and mouse buttons, or the on-screen joystick or pad.
/// </summary>
public enum ControlMode {
	Simple, Mobile
}
