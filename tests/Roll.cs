/// <summary>Every roll at the same fraction of its range, for the figures that depend on a roll.</summary>
class Roll : System.Random {
	readonly double fraction;

	public Roll (double fraction) { this.fraction = fraction; }

	public override double NextDouble () { return fraction; }
	public override int Next (int maxValue) { return (int)(fraction * maxValue); }
}
