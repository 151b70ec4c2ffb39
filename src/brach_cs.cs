/// <summary>
/// Brachiosaurus model. Its tag name is "Dino2".
/// </summary>
public class brach_cs : walker_cs {

	public override void Awake() {
		setTagName("Dino2");
		base.Awake ();
	}
}
