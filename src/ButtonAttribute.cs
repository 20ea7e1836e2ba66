using UnityEngine;

/// <summary>
/// Button attribute. Add buttons to the editor GUI
/// </summary>
public class ButtonAttribute : PropertyAttribute
{
	/// <summary>
	/// Name of the function assigned to the button.
	/// </summary>
	public string Function { get; private set; }
	/// <summary>
	/// Button label
	/// </summary>
	public string Name { get; private set; }
	/// <summary>
	/// Button callback arguments
	/// </summary>
	public object[] Parameters { get; private set; }

	/// <summary>
	/// Initializes a new instance of ButtonAttribute.
	/// </summary>
	/// <remarks>Specify valid variable name.</remarks>
	/// <param name="function">Name of the function assigned to the button.</param>
	/// <param name="name">Button label</param>
	/// <param name="parameters">Button function arguments. optional.</param>
	public ButtonAttribute(string function, string name, params object[] parameters)
	{
		// Function is stored as a name, so it must match a real method name on the target for the
		// editor button to work.
		Function = function;
		Name = name;
		// Stays empty when no arguments are given.
		Parameters = parameters;
	}
}
