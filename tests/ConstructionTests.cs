using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The construction level (tipo 2) of the first character, and the rules it rests on.</summary>
public class ConstructionTests
{
	/// <summary>Opens level 3 (construction 1) or level 6 (construction 2, bombs) of TOTO and starts play.</summary>
	static void Open(int level, int seed = 1)
	{
		Play.Start();
		UnityEngine.Random.seed = seed;
		Save.Instance().SetCompleteLevel(ECharacters.TOTO, level - 1);
		Play.SkipIntro();
		Play.Do("tap botaoCampanha", "wait 1", "tap characters0", "wait 1", "tap bloco(Clone) " + (level - 1), "wait 3", "tap BtnExit(Clone)", "wait 2");
	}

	/// <summary>The piece or bomb hanging on the rope, or null.</summary>
	static BasePiece2 Hanging()
	{
		return Engine.SceneObjects().Select(g => g.GetComponent<BasePiece2>()).LastOrDefault(p => p != null && p.transform.parent != null);
	}

	/// <summary>The first free slot on the visible line of the given type.</summary>
	static ColliderTrigger Slot(int type)
	{
		return Engine.SceneObjects().Select(g => g.GetComponent<ColliderTrigger>())
			.Where(c => c != null && !c.colidiu && c.line == ConstructionManager.visibleLine && c.typeOfCollider == type)
			.OrderBy(c => c.numberInhHierarchy).FirstOrDefault();
	}

	/// <summary>Waits for the next piece or bomb on the rope. Cuts the rope when it swings within 6 of x (else of its
	/// slot; a bomb of the highest filled slot), or, when place is set, cuts at once and puts the falling piece at x.</summary>
	static string Drop(float? x = null, bool place = false)
	{
		BasePiece2 piece = null;
		for (int i = 0; i < 200 && (piece = Hanging()) == null; i++) Play.Do("wait 0.1");
		Assert.NotNull(piece);
		ColisaoTrigger c = piece as ColisaoTrigger;
		float target = x ?? (c != null ? Slot(c.typeOfFloor) : Filled().Last()).transform.position.x;
		if (place) Play.Do("swipe CordaJoint7");
		for (int i = 0; i < 200 && !place && Mathf.Abs(piece.transform.position.x - target) > 6; i++) Play.Do("wait 0.1");
		if (place) piece.transform.position = new Vector3(target, piece.transform.position.y, piece.transform.position.z);
		return (place ? "" : Play.Do("swipe CordaJoint7")) + Play.Do("wait 2", "show");
	}

	/// <summary>The filled slots, in order.</summary>
	static List<ColliderTrigger> Filled()
	{
		return Engine.SceneObjects().Select(g => g.GetComponent<ColliderTrigger>()).Where(c => c != null && c.colidiu).OrderBy(c => c.numberInhHierarchy).ToList();
	}

	/// <summary>Fills the given slots (numbers from 1) with new pieces standing on their lines, as a landing does.</summary>
	static List<ColisaoTrigger> Fill(params int[] numbers)
	{
		List<ColisaoTrigger> pieces = new List<ColisaoTrigger>();
		foreach (int n in numbers)
		{
			ColliderTrigger slot = Engine.SceneObjects().Select(g => g.GetComponent<ColliderTrigger>()).First(c => c != null && c.numberInhHierarchy == n);
			ColisaoTrigger piece = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Forte/piece_" + slot.typeOfCollider))).GetComponent<ColisaoTrigger>();
			piece.line = slot.line;
			slot.colidiu = true;
			ConstructionManager.FillPosition(slot, piece);
			pieces.Add(piece);
		}
		return pieces;
	}

	/// <summary>Reaches the multiplier the pieces keep (BasePiece2's statics).</summary>
	class Multiplier : BasePiece2
	{
		public static void Set(int value) { duplicator = value; Points.Instance().duplicator = value; }
	}

	// Pieces settle in their slots line by line, a full line raises the multiplier, all slots filled win; misses lose.
	[Fact]
	public void Construction_level_is_won_by_filling_every_slot_and_lost_at_no_chance()
	{
		Open(3);
		Drop();
		Assert.Equal(new[] { 1 }, Filled().Select(c => c.numberInhHierarchy));
		Assert.Equal(1, ConstructionManager.visibleLine);
		Drop();
		Assert.Equal(new[] { 1, 2 }, Filled().Select(c => c.numberInhHierarchy));
		Assert.Equal(2, ConstructionManager.visibleLine);
		Assert.Equal(2, Points.Instance().duplicator);
		Assert.Equal(200, Points.Instance().realpoints);
		Drop();
		string end = Drop();
		Assert.Equal(600, Points.Instance().realpoints);
		Assert.Contains("Level complete!", end);
		Assert.Equal(3, Save.Instance().GetCompleteLevel(ECharacters.TOTO));
		Assert.Empty(Play.Errors);

		Open(3);
		for (int miss = 1; miss <= 3; miss++)
		{
			Drop(150, true);
			Assert.Equal(3 - miss, Points.Instance().chances);
		}
		Assert.Equal(GAME_STATE.LOST, LevelManager.Instance().gameState);
		Assert.Empty(Filled());
		Assert.Equal(2, Save.Instance().GetCompleteLevel(ECharacters.TOTO));
	}

	// A bomb on the top piece costs a chance and frees the top slots, which are then filled again to a win.
	[Fact]
	public void Bomb_explosion_frees_top_slots_that_are_filled_again()
	{
		Open(6, 7);
		for (int i = 0; i < 5; i++) Drop(null, true);
		Assert.Equal(3, ConstructionManager.visibleLine);
		for (int i = 0; i < 50 && !(Hanging() is Bomba); i++) Play.Do("wait 0.1");
		Assert.IsType<Bomba>(Hanging());
		string blast = Drop(null, true);
		Assert.Contains("sfx ExplosaoBomba01", blast);
		Assert.Equal(2, Points.Instance().chances);
		Assert.Equal(new[] { 1, 2 }, Filled().Select(c => c.numberInhHierarchy));
		Assert.Equal(2, ConstructionManager.visibleLine);
		for (int i = 0; i < 3; i++) Drop(null, true);
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Filled().Select(c => c.numberInhHierarchy));
		Assert.Empty(Play.Errors);
	}

	// A slot takes the piece only if of its type, on the visible line, free, and holding at least half the piece's width.
	[Theory]
	[InlineData("", -25, true)]
	[InlineData("", -26, false)]
	[InlineData("", 25, true)]
	[InlineData("type", 0, false)]
	[InlineData("line", 0, false)]
	[InlineData("filled", 0, false)]
	public void Slot_accepts_a_piece_of_its_type_on_the_visible_line_free_and_half_inside(string change, float dx, bool accepted)
	{
		Open(3);
		for (int i = 0; i < 100 && Hanging() == null; i++) Play.Do("wait 0.1");
		Play.Do("wait 1.5");
		ColliderTrigger slot = Slot(1);
		if (change == "type") slot.typeOfCollider = 2;
		if (change == "line") slot.line = 2;
		if (change == "filled") slot.colidiu = true;
		Drop(slot.transform.position.x + dx, true);
		Assert.Equal(accepted ? 1 : 0, ConstructionManager.numberOfFloors);
		Assert.Equal(accepted ? 3 : 2, Points.Instance().chances);
	}

	// The visible line is the first empty slot's line, moves up as lines fill and back down when a lower slot empties; the next piece fits that slot.
	[Fact]
	public void Visible_line_and_next_piece_follow_the_first_empty_slot()
	{
		Open(6);
		for (int i = 0; i < 100 && Hanging() == null; i++) Play.Do("wait 0.1");
		Fill(2);
		Assert.Equal(1, ConstructionManager.visibleLine);
		List<ColisaoTrigger> first = Fill(1);
		Assert.Equal(2, ConstructionManager.visibleLine);
		Fill(3, 4);
		Assert.Equal(3, ConstructionManager.visibleLine);
		Assert.Equal("piece_2", ConstructionManager.GetNextPiece().name);
		ConstructionManager.RemoveFromList(first[0], 0);
		Assert.Equal(1, ConstructionManager.visibleLine);
		Assert.Equal("piece_1", ConstructionManager.GetNextPiece().name);
	}

	// A bomb may destroy a piece only on the two highest filled lines.
	[Fact]
	public void Bomb_may_destroy_only_pieces_on_the_two_highest_lines()
	{
		Open(6);
		for (int i = 0; i < 100 && Hanging() == null; i++) Play.Do("wait 0.1");
		List<ColisaoTrigger> pieces = Fill(1);
		Assert.True(ConstructionManager.CanDestroyWithBomb(pieces[0]));
		pieces.AddRange(Fill(2, 3, 4, 5));
		Assert.Equal(new[] { false, false, true, true, true }, pieces.Select(ConstructionManager.CanDestroyWithBomb));
	}

	// A full line of successes raises the multiplier up to 4; at 4 a full line gives one extra chance, only once.
	[Fact]
	public void Full_line_raises_multiplier_to_4_then_grants_one_extra_chance()
	{
		Open(6);
		Multiplier.Set(3);
		Drop(null, true);
		Drop(null, true);
		Assert.Equal(4, Points.Instance().duplicator);
		Assert.Equal(600, Points.Instance().realpoints);
		Assert.Equal(3, Points.Instance().chances);
		Drop(null, true);
		Drop(null, true);
		Assert.Equal(4, Points.Instance().chances);
		Drop(null, true);
		string end = Drop(null, true);
		Assert.Equal(4, Points.Instance().chances);
		Assert.Equal(4, Points.Instance().duplicator);
		Assert.Equal(2200, Points.Instance().realpoints);
		Assert.Contains("Level complete!", end);
	}
}
