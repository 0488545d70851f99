// The game scene's jobs: hits and kills, the SP attack, the character change, items, damage and death.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using ID = CMN_SaveData.SAVE_ID;
using static GameScreen;
using static Play;

public class GameTestsPlay {
	// 斬られた敵は傷を負って押し戻され、二度目で倒れてお金を落とす。撃破数とスコアが画面に出る
	[Fact]
	public void HitsDamageKnockBackAndKillEnemiesWhichDropItems() {
		Player p = playing();
		// The kill counter starts at "0".
		Assert.Equal( "0", digits( p, "clsScoreKill" ) );
		// 真ん中の列のスライムが勇者の前に来るまで
		GameObject slime = null;
		// Several slimes share the same name, so every scene object is searched for the one in the
		// middle column, below -1.1. The assignment inside the lambda keeps that slime for the
		// checks that follow.
		Assert.True( until( p, () => ( slime = Engine.sceneObjects().FirstOrDefault( s => s.name == "pfEnemySlime00(Clone)"
			&& s.transform.position.x == 0 && s.transform.position.y < -1.1f ) ) != null, 6f ) );
		p.tap( "touchControl" );
		// y is read after the tap. Ten frames later the slime must be more than 0.3 higher, which
		// means the knockback pushed it up.
		float y = slime.transform.position.y;
		p.frames( 10 );
		Assert.True( slime.transform.position.y > y + 0.3f );
		// A single hit does not kill, so the counter is still 0.
		Assert.Equal( "0", digits( p, "clsScoreKill" ) );
		p.tap( "touchControl" );
		// Unity's bool conversion of a destroyed GameObject is false, so !slime waits for the
		// second hit to remove it.
		Assert.True( until( p, () => !slime, 1f ) );
		Assert.NotNull( p.find( "pfMoney0001(Clone)" ) );
		Assert.Equal( "1", digits( p, "clsScoreKill" ) );
		// One slime gives one kill and 100 points, and it drops a pfMoney0001.
		Assert.Equal( "100", digits( p, "clsScorePoint" ) );
		Assert.Empty( Engine.errors );
	}

	// 撃つと SP ゲージが溜まり、満タンの SP ボタンで SP 攻撃、ゲージは空に
	[Fact]
	public void TheSPGaugeFillsAndTheSPButtonFiresTheSPAttack() {
		Player p = playing( ( ID.OPTION_AUTO_ATTACK, 1 ) );
		Assert.Equal( 0f, gauge( p, "objGaugeSP" ) );
		// Auto attack fills the gauge a little, but it is not full.
		Assert.True( until( p, () => gauge( p, "objGaugeSP" ) > 0, 6f ) );
		p.tap( "btnAttackSP" );
		// The SP button does nothing while the gauge is only partly filled.
		Assert.Null( p.find( "pfAttackSP(Clone)" ) );
		// 撃破 200 体分（敵が倒れた時と同じ道）
		GM_PlayerManager pm = p.find( "objPlayer" ).GetComponent<GM_PlayerManager>();
		// 200 calls go through the same path as a kill. Whatever each kill adds, the gauge must
		// read exactly 1 afterwards.
		for( int i = 0; i < 200; i++ ) { pm.addSP_EnemyDead(); }
		// One frame lets the gauge and button redraw.
		p.frames( 1 );
		Assert.Equal( 1f, gauge( p, "objGaugeSP" ) );
		// The button's red channel shows its state: 1 when the gauge is full and 0.3 after firing,
		// once the gauge is back at 0.
		Assert.Equal( 1f, p.find( "btnAttackSP" ).GetComponent<SpriteRenderer>().color.r );
		p.tap( "btnAttackSP" );
		Assert.NotNull( p.find( "pfAttackSP(Clone)" ) );
		Assert.Equal( 0f, gauge( p, "objGaugeSP" ) );
		Assert.Equal( 0.3f, p.find( "btnAttackSP" ).GetComponent<SpriteRenderer>().color.r, 2 );
		Assert.Empty( Engine.errors );
	}

	// 切替ボタンで魔女が前、勇者が後ろになり、勇者は後ろから自分で攻撃する
	[Fact]
	public void TheChangeButtonSwapsKnightAndWitch() {
		Player p = playing();
		p.tap( "btnCharaChange" );
		p.wait( 0.5f );
		// After the change, the witch is in the front row at -2.8 and the knight is in the back
		// row at -3.4. From the back, the knight fires pfAttackSub1 without taps.
		Assert.Equal( -2.8f, pos( p, WITCH ).y, 2 );
		Assert.Equal( -3.4f, pos( p, KNIGHT ).y, 2 );
		Assert.True( until( p, () => p.find( "pfAttackSub1(Clone)" ) != null, 1f ) );
		Assert.Empty( Engine.errors );
	}

	// 一本目の指で押したまま二本目の指で切替: 魔女が前で溜めが続き、離すと魔女の溜め攻撃
	[Fact]
	public void ASecondFingerChangesWhileTheFirstHoldsTheCharge() {
		Player p = playing();
		p.press( "0 -1" );
		// The first finger holds for 1.5 + 2.7 = 4.2 s. The tap on btnCharaChange does not end
		// that hold.
		p.wait( 1.5f );
		p.tap( "btnCharaChange" );
		p.wait( 2.7f );
		Assert.Equal( -2.8f, pos( p, WITCH ).y, 2 );
		// The aura is still shown at alpha 0.6 after the change.
		Assert.Equal( 0.6f, p.find( "objChargeAura" ).GetComponent<SpriteRenderer>().color.a, 2 );
		p.release();
		// The charge attack fired is the witch's, with damage 30.
		Assert.Equal( 30, p.find( "pfAttackCharge(Clone)" ).GetComponent<GM_PlayerAttack>()._damage );
		Assert.Empty( Engine.errors );
	}

	// 磁石がアイテムを引き寄せ、お金は額が増え、パワーアップは時間の間だけ攻撃が強い
	[Fact]
	public void ItemsAreDrawnInAndCollectedAndPowerUpLastsItsTime() {
		// Magnet level 9 is needed for items dropped 2 away to be drawn in.
		Player p = playing( ( ID.LEVEL_MAGNET, 9 ) );
		// 敵が倒れた時と同じ道で、二人から離れた左右に落とす
		GM_ItemManager items = p.find( "objItem" ).GetComponent<GM_ItemManager>();
		items.addItem( GM_ItemManager.KIND.MONEY_0050, -2f, -1f, 0, 0, false );
		items.addItem( GM_ItemManager.KIND.POWERUP, 2f, -1f, 0, 0, false );
		p.frames( 10 );
		// Items dropped at -2 and +2 must move toward the centre past ±1.9 within 10 frames.
		Assert.True( pos( p, "pfMoney0050(Clone)" ).x > -1.9f );
		Assert.True( pos( p, "pfPowerUp(Clone)" ).x < 1.9f );
		// Both items are collected within 2 s, and only the money adds 50 to the header.
		Assert.True( until( p, () => p.find( "pfMoney0050(Clone)" ) == null && p.find( "pfPowerUp(Clone)" ) == null, 2f ) );
		Assert.Equal( "50", digits( p, "clsScoreMoney" ) );
		Assert.True( on( p, KNIGHT + "/objPowerUpEF" ) && on( p, WITCH + "/objPowerUpEF" ) );
		p.tap( "touchControl" );
		// A normal strike does 15 while powered up and 10 once the 20 s wait has ended the effect.
		Assert.Equal( 15, p.find( "pfAttackNormal1(Clone)" ).GetComponent<GM_PlayerAttack>()._damage );
		p.wait( 20 );
		Assert.False( on( p, KNIGHT + "/objPowerUpEF" ) );
		p.tap( "touchControl" );
		Assert.True( until( p, () => p.find( "pfAttackNormal1(Clone)" ) != null, 1f ) );
		Assert.Equal( 10, p.find( "pfAttackNormal1(Clone)" ).GetComponent<GM_PlayerAttack>()._damage );
		Assert.Empty( Engine.errors );
	}

	// 敵に当たると HP が減って点滅、0 で倒れ、2 秒後に結果（初めての点は新記録）
	[Fact]
	public void DamageBlinksAndDeathShowsTheResultAfterTwoSeconds() {
		Player p = playing();
		// Standing still, the knight takes its first hit within 10 s, and the damage flash shows.
		Assert.True( until( p, () => gauge( p, "objGaugeHP" ) < 1f, 10f ) );
		Assert.True( p.find( "objDamageFlash" ).GetComponent<SpriteRenderer>().color.a > 0 );
		float a = p.find( KNIGHT ).GetComponent<SpriteRenderer>().color.a;
		p.frames( 1 );
		// The knight's alpha switches between 0.1 and 1 on consecutive frames. Sorting the two
		// readings makes the check work whichever phase came first.
		Assert.Equal( new[] { 0.1f, 1f }, new[] { a, p.find( KNIGHT ).GetComponent<SpriteRenderer>().color.a }.OrderBy( x => x ) );
		Assert.True( until( p, () => gauge( p, "objGaugeHP" ) == 0, 30f ) );
		// The result must not open before 1.9 s after HP reaches 0, but must open by 2.1 s.
		p.wait( 1.9f );
		Assert.False( on( p, "clsResultWindow" ) );
		Assert.True( until( p, () => on( p, "clsResultWindow" ), 0.2f ) );
		// With no score saved, any result counts as a new record and saves the shown score.
		Assert.True( on( p, "objHighScore" ) );
		Assert.False( on( p, "clsHighScore" ) );
		Assert.Equal( digits( p, "clsScorePoint" ), Play.save( ID.SCORE_ST01 ).ToString() );
		Assert.Empty( Engine.errors );
	}
}
