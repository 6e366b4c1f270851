/*
 * Builds a cubic Bezier curve from four control points and lets callers sample it by fraction of
 * travelled distance instead of raw curve parameter. The constructor walks the curve in
 * precision-sized parameter steps and stores the cumulative chord lengths in arcLengths. point
 * then uses map to turn a distance fraction into a parameter and evaluates the polynomial at it.
 */
using UnityEngine;

public class LTBezier {
	public float length;
	
	private Vector3 a;
	private Vector3 aa;
	private Vector3 bb;
	private Vector3 cc;
	private float steps;
	private float[] arcLengths;

	public LTBezier( Vector3 a, Vector3 b, Vector3 c, Vector3 d, float precision ) {
		this.a = a;

		// Expanded power-basis coefficients, so bezierPoint evaluates a t³ + bb t² + cc t + a by
		// Horner's rule.
		this.aa = -a + 3.0f*(b-c) + d;
		this.bb = 3.0f*(a+c) - 6.0f*b;
		this.cc = 3.0f*(b-a);

		this.steps = 1.0f / precision;
		// For example, precision 0.25 gives steps 4 and five table entries, index 0 being the
		// start point.
		this.arcLengths = new float[(int)this.steps+1];

		this.arcLengths[0] = 0;
		
		Vector3 ov = this.a;
		Vector3 v;
		float clen = 0.0f;

		for( int i = 1; i <= (int)this.steps; i++ ) {
			v = this.bezierPoint( i * precision);
			clen += (ov-v).magnitude;
			this.arcLengths[i] = clen;
			
			ov = v;
		}
		this.length = clen;
	}
	
	/// <summary>
	/// Binary search for the last table entry not above u times the total length, then linear
	/// interpolation to the next entry; for example, with four steps, u 1 returns parameter 1.
	/// </summary>
	private float map(float u){
		float targetLength = u * this.arcLengths[(int)this.steps];
		int low = 0;
		int high = (int)this.steps;
		int index = 0;
		while (low < high){
			index = low + (high - low) / 2;
			if (this.arcLengths[index] < targetLength){
				low = index + 1;
			}else{
				high = index;
			}
		}
		if (this.arcLengths[index] > targetLength){
			index--;
		}
		if(index < 0){
			index = 0;
		}
		return (index + (targetLength - this.arcLengths[index]) / (this.arcLengths[index + 1] - this.arcLengths[index])) / this.steps;
	}

	private Vector3 bezierPoint(float t) {
		return ((this.aa * t + this.bb) * t + this.cc) * t + this.a;
	}

	public Vector3 point(float t ) {
		return this.bezierPoint( this.map(t) );
	}
}
