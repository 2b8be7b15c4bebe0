using System.Collections.Generic;

/// <summary>
/// A queue of orders that runs beside the main script; an order that waits (an interaction) sets
/// interpreterWork false until it is done.
/// </summary>
public class IndependentSInterpreter
{
	public bool interpreterWork = true;
	public Queue<string> orders = new Queue<string>();
}
