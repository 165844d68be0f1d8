/*
 * Angle helper: the direction from one point to another in degrees, as atan2 gives it
 * (0 = right, 90 = up, -90 = down, 180 or -180 = left).
 */
public static class MyFUNC
{
	/// <summary>
	/// 从(x1,y1)指向(x2,y2)的角度,-180到180度
	/// </summary>
	public static float getAngle(float x1, float y1, float x2, float y2){
		return (float)(System.Math.Atan2 (y2 - y1, x2 - x1) * 180 / System.Math.PI);
	}
}
