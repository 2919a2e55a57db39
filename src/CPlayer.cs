/*
 * Holds one player's coins, progress, settings, one-time social actions and current keyboard hint
 * state as plain public properties, with no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;


public class CPlayer {

	public int _Coins {get;set;}
	public int _Progress {get;set;}
	public bool _OnNext {get;set;}
	public bool _FacebookActive {get;set;}
	public bool _MusicEnabled {get;set;} 
	public bool _FinishedLastLevel {get;set;}
	public bool _NotificationsDisabled {get;set;}
	public int _UpdatePacksUnlocked {get;set;}
	public bool _SawTutorial {get;set;}
	public bool _AdFree {get;set;}
	public int _NoAdShown {get;set;}
	public bool _NotifyRegistered {get;set;}

	public bool _EyeUsed {get;set;}

	/// <summary>
	/// A field, not a property, that starts at 50 for every new instance; the other numbers start
	/// at zero.
	/// </summary>
	public int _InviteBank = 50;
	public bool _TweetAppDone {get; set;}
	public bool _FollowDone {get; set;}
	public bool _LikeDone {get; set;}
	public bool _RateDone {get; set;}


	/// <summary>
	/// The constructor leaves these lists null until something assigns them.
	/// </summary>
	public List<string> _KeyboardLabels {get;set;}

	public List<int> _RandomKeys {get;set;}

	public List<int> _RemovedKeyIndices {get;set;}

	public bool _LettersExposed {get;set;}

	/// <summary>
	/// Nullable so that having no exposed letter is distinct from index zero.
	/// </summary>
	public int? _ExposedLetterIndex {get;set;}

	public CPlayer(){

	}

}
