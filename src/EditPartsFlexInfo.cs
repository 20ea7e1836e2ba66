/*
 * Plain data holders for a part's flex setup: parent name, bone names, colliders and per-spring
 * parameters, stored as doubles.
 */
using UnityEngine;

public class EditPartsFlexInfo
{
	public string parent;
	public string[] bones;
	public object[] colliders;
	public SpringParameter[] springs;
}
public class SpringParameter
{
	public double r;
	public double s;
	public double d;
	public double g;
	public int[] c;
	
	public SpringParameter(){}
    public SpringParameter( float r, float s, float d, float g, int[] c )
	{
		this.r = r;
		this.s = s;
		this.d = d;
		this.g = g;
		this.c = c;
	}

}
