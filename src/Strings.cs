/*
 * Catalogue of localisation keys: each static property or method builds a new LocalisedString from
 * a key string on every access, so callers never share an instance. Keys appear in three forms:
 * wrapped as }text{, wrapped as {text}, or bare. Two entries obtain their keys from
 * GameConfiguration at call time, and ShareListTitle reuses another entry.
 */
using UnityEngine;
using System;

public class Strings
{
	/// <summary>
	/// Adds no braces, so LocalisedStringWithKey("Cancel") builds a different key from the }Cancel{
	/// used by the Cancel property.
	/// </summary>
	public static LocalisedString LocalisedStringWithKey( string key )
	{
		return new LocalisedString(key);
	}

	/// <summary>
	/// PromoPurchase uses this with Cancel as the two button labels of its repurchase alert, and
	/// TerminateWithBackButton uses it as one button label of its quit alert.
	/// </summary>
	public static LocalisedString InfoDialogDismiss {
		get {
			return new LocalisedString ("}Info Dialog Confirm{");
		}
	}

	public static LocalisedString Cancel {
		get {
			return new LocalisedString("}Cancel{");
		}
	}

	public static LocalisedString Confirm {
		get {
			return new LocalisedString("}Confirm{");
		}
	}

	/// <summary>
	/// TerminateWithBackButton passes QuitTitle as the quit alert title only on WP8 and an empty
	/// title elsewhere, while it uses QuitMessage on both.
	/// </summary>
	public static LocalisedString QuitTitle {
		get {
			return new LocalisedString("}QuitTitle{");
		}
	}

	public static LocalisedString QuitMessage {
		get {
			return new LocalisedString("}QuitMessage{");
		}
	}

	public static LocalisedString RateMyAppHeading {
		get {
			return new LocalisedString("}Rate My App Heading{");
		}
	}

	public static LocalisedString RateMyAppMessage {
		get {
			return new LocalisedString("}Rate My App Message{");
		}
	}

	public static LocalisedString RateMyAppCancel {
		get {
			return new LocalisedString("}Rate My App Cancel{");
		}
	}

	public static LocalisedString RateMyAppConfirm {
		get {
			return new LocalisedString("}Rate My App Confirm{");
		}
	}

	public static LocalisedString RateMyAppLater {
		get {
			return new LocalisedString("}Rate My App Later{");
		}
	}

	public static LocalisedString RateMyAppHighly {
		get {
			return new LocalisedString("}Rate My App Highly{");
		}
	}

	public static LocalisedString NoTransactionsHeading {
		get {
			return new LocalisedString("}No Transactions Heading{");
		}
	}

	public static LocalisedString NoTransactionsMessage {
		get {
			return new LocalisedString("}No Transactions Message{");
		}
	}

	public static LocalisedString TransactionsRestoredHeading {
		get {
			return new LocalisedString("}Transactions Restored Heading{");
		}
	}

	/// <summary>
	/// The singular and plural restore messages are separate keys, and choosing between them by
	/// restore count is left to the caller.
	/// </summary>
	public static LocalisedString OneTransactionRestoredMessage {
		get {
			return new LocalisedString("}1 Purchase Restored Message{");
		}
	}
	
	public static LocalisedString NTransactionsResoredMessage {
		get {
			return new LocalisedString("}N Purchases Restored Message{");
		}
	}


	public static LocalisedString UnableToPurchaseHeading {
		get {
			return new LocalisedString("}Unable To Purchase Heading{");
		}
	}

	public static LocalisedString UnableToPurchaseMessage {
		get {
			return new LocalisedString("}Unable To Purchase Message{");
		}
	}

	public static LocalisedString UnlockFreePackHeading {
		get {
			return new LocalisedString("}Unlock Free Pack Heading{");
		}
	}

	public static LocalisedString UnlockFreePackMessage {
		get {
			return new LocalisedString("}Unlock Free Pack Message{");
		}
	}

	public static LocalisedString UnlockFreePackConfirm {
		get {
			return new LocalisedString("}Unlock Free Pack Confirm{");
		}
	}

	public static LocalisedString AppStoreProductUnavailableHeading {
		get {
			return new LocalisedString("}App Store Product Unavailable Heading{");
		}
	}
	
	public static LocalisedString AppStoreProductUnavailableMessage {
		get {
			return new LocalisedString("}App Store Product Unavailable Message{");
		}
	}

	public static LocalisedString GooglePlayBillingNotSupported {
		get {
			return new LocalisedString("}Google Play Billing Not Supported{");
		}
	}

	/// <summary>
	/// This heading and the message below form the alert PromoPurchase shows when an owned product
	/// is flagged as cancelled or refunded.
	/// </summary>
	public static LocalisedString TransactionCancelledHeading {
		get {
			return new LocalisedString("}Transaction Cancelled Heading{");
		}
	}

	public static LocalisedString TransactionCancelledMessage {
		get {
			return new LocalisedString("}Transaction Cancelled Message{");
		}
	}

	public static LocalisedString AlreadyPurchasedMessage {
		get {
			return new LocalisedString("}Already Purchased Message{");
		}
	}

	/// <summary>
	/// From here on the keys use the {text} wrapping; }x{ and {x} are different strings, so each
	/// property must keep its exact bracket order.
	/// </summary>
	public static LocalisedString LevelPackUnavailable {
		get {
			return new LocalisedString("{Level Pack Unavailable}");
		}
	}

	public static LocalisedString LevelPackNumPuzzles {
		get {
			return new LocalisedString("{Level Pack Num Puzzles}");
		}
	}
	
	public static LocalisedString LevelPackPriceFree {
		get {
			return new LocalisedString("{Level Pack Price Free}");
		}
	}
	
	public static LocalisedString StoreKitPurchasingLabel {
		get {
			return new LocalisedString("{StoreKit Purchasing Label}");
		}
	}
	
	public static LocalisedString StoreKitPurchasedLabel {
		get {
			return new LocalisedString("{StoreKit Purchasing Label}");
		}
	}

	/// <summary>
	/// These two keys have no braces and reuse the property name itself as the key text.
	/// </summary>
	public static LocalisedString levelLockNew1 {
		get {
			return new LocalisedString("levelLockNew1");
		}
	}
	
	public static LocalisedString levelLockNew2 {
		get {
			return new LocalisedString("levelLockNew2");
		}
	}
	
	/// <summary>
	/// Builds the key from the level number, so HintLevel(3) gives {Hint Level 3} and HintLevel(-2)
	/// gives {Hint Level -2}.
	/// </summary>
	public static LocalisedString HintLevel(int level) {
		return new LocalisedString("{Hint Level "+level+"}");
	}
		
	public static LocalisedString InstructionsTitle {
		get {
			return new LocalisedString("{Instructions Title}");
		}
	}

	public static LocalisedString InstructionsBriefIdea {
		get {
			return new LocalisedString("{Instructions Brief Idea}");
		}
	}


	public static LocalisedString InstructionsObjectiveTitle {
		get {
			return new LocalisedString("{Instructions Objective Title}");
		}
	}
	public static LocalisedString InstructionsObjectiveBody {
		get {
			return new LocalisedString("{Instructions Objective Body}");
		}
	}
	
	public static LocalisedString CreditsTitle {
		get {
			return new LocalisedString("{Credits Title}");
		}
	}
	
	public static LocalisedString CreditsDesignTitle {
		get {
			return new LocalisedString("{Credits Design Title}");
		}
	}
	
	public static LocalisedString CreditsArtTitle {
		get {
			return new LocalisedString("{Credits Art Title}");
		}
	}
	
	public static LocalisedString CreditsProgrammingTitle {
		get {
			return new LocalisedString("{Credits Programming Title}");
		}
	}
	
	public static LocalisedString CreditsSpecialThanksTitle {
		get {
			return new LocalisedString("{Credits Special Thanks Title}");
		}
	}

	public static LocalisedString LevelPacksTitle {
		get {
			return new LocalisedString("{Level Packs Title}");
		}
	}

	public static LocalisedString ShopPacksTitle {
		get {
			return new LocalisedString("{Shop Packs Title}");
		}
	}
	
	public static LocalisedString NeedMoreGoldToShowHint {
		get {
			return new LocalisedString("{Need More Gold To Show Hint}");
		}
	}
	
	public static LocalisedString CanSkipLevelUseGold {
		get {
			return new LocalisedString("{Can Skip Level Use Gold}");
		}
	}
	
	public static LocalisedString ConfirmSkipLevel {
		get {
			return new LocalisedString("{Confirm Skip Level}");
		}
	}

	public static LocalisedString ConfirmUnlockAll {
		get {
			return new LocalisedString("{Confirm UnlockAll}");
		}
	}
	
	public static LocalisedString ConfirmSkipLevelTitle {
		get {
			return new LocalisedString("{Confirm Skip Level Title}");
		}
	}
	
	public static LocalisedString ConfirmUnlockAllTitle {
		get {
			return new LocalisedString("{Confirm UnlockAll Title}");
		}
	}
	
	public static LocalisedString BuyItemSuccessTitle {
		get {
			return new LocalisedString("{Buy Item Success Title}");
		}
	}
	
	public static LocalisedString BuyItemSuccessContent {
		get {
			return new LocalisedString("{Buy Item Success Content}");
		}
	}
	
	public static LocalisedString RestorePurchases {
		get {
			return new LocalisedString("{Restore Purchases}");
		}
	}
	
	public static LocalisedString SlideToRestart {
		get {
			return new LocalisedString("{Slide To Restart}");
		}
	}
	
	public static LocalisedString TitleStartCharacters {
		get {
			return new LocalisedString("{Title Start Characters}");
		}
	}

	public static LocalisedString BundleTitle {
		get {
			return new LocalisedString("{Bundle Title}");
		}
	}

	public static LocalisedString BundlePackSpecialTitle {
		get {
			return new LocalisedString("{Bundle N Pack Special}");
		}
	}


	public static LocalisedString BundleDescription {
		get {
			return new LocalisedString("{Bundle Description}");
		}
	}
    
    public static LocalisedString LevelProgressDisplayName {
        get {
            return new LocalisedString("{Level Progress Display Name}");
        }
    }

	/// <summary>
	/// The tutorial, share, connection and push entries go back to the }text{ wrapping.
	/// </summary>
	public static LocalisedString TryTutorialHeading {
		get {
			return new LocalisedString ("}Try Tutorial Heading{");
		}
	}
	
	public static LocalisedString TryTutorialMessageFirstPack {
		get {
			return new LocalisedString ("}Try Tutorial Message First Pack{");
		}
	}
	
	public static LocalisedString TryTutorialMessage {
		get {
			return new LocalisedString ("}Try Tutorial Message{");
		}
	}
	
	public static LocalisedString TryTutorialCancel {
		get {
			return new LocalisedString ("}Try Tutorial Cancel{");
		}
	}
	
	public static LocalisedString TryTutorialConfirm {
		get {
			return new LocalisedString ("}Try Tutorial Confirm{");
		}
	}
	
	public static LocalisedString PromptToShareHeading {
		get {
			return new LocalisedString ("}Prompt To Share Heading{");
		}
	}
	
	public static LocalisedString PromptToShareMessage {
		get {
			return new LocalisedString ("}Prompt To Share Message{");
		}
	}
	
	public static LocalisedString PromptToShareCancel {
		get {
			return new LocalisedString ("}Prompt To Share Cancel{");
		}
	}
	
	public static LocalisedString PromptToShareConfirm {
		get {
			return new LocalisedString ("}Prompt To Share Confirm{");
		}
	}

	/// <summary>
	/// Returns the PromptToShareHeading entry instead of a key of its own, so any change to that
	/// heading's key also changes the share list title.
	/// </summary>
	public static LocalisedString ShareListTitle {
		get {
			return PromptToShareHeading;
		}
	}
	
	public static LocalisedString ShareExtraSubject {
		get {
			return new LocalisedString("}Share Extra Subject{");
		}
	}
	
	public static LocalisedString ShareExtraText {
		get {
			return new LocalisedString("}Share Extra Text{");
		}
	}
	
	public static LocalisedString CannotConnectTitle {
		get {
			return new LocalisedString("}Cannot Connect Title{");
		}
	}
	
	public static LocalisedString CannotConnectMessage {
		get {
			return new LocalisedString("}Cannot Connect Message{");
		}
	}

	/// <summary>
	/// There are four push-notification variants, singular, dual, several and many, and picking one
	/// by count is left to the caller.
	/// </summary>
	public static LocalisedString LocalPushNotificationMessageSingle {
		get {
			return new LocalisedString("}Local Push Singular{");
		}
	}
	
	public static LocalisedString LocalPushNotificationMessageDouble {
		get {
			return new LocalisedString("}Local Push Dual{");
		}
	}
	
	public static LocalisedString LocalPushNotificationMessageSeveral {
		get {
			return new LocalisedString("}Local Push Several{");
		}
	}
	
	public static LocalisedString LocalPushNotificationMessageMany {
		get {
			return new LocalisedString("}Local Push Many{");
		}
	}

	public static LocalisedString LevelPackCompletePreviousHeading {
		get {
			return new LocalisedString("{Level Pack Complete Previous Heading}");
		}
	}

	public static LocalisedString LevelPackCompletePreviousMessage {
		get {
			return new LocalisedString("{Level Pack Complete Previous Message}");
		}
	}

	public static LocalisedString LevelCompletePreviousHeading {
		get {
			return new LocalisedString("{Level Complete Previous Heading}");
		}
	}
	
	public static LocalisedString LevelCompletePreviousMessage {
		get {
			return new LocalisedString("{Level Complete Previous Message}");
		}
	}
	
	public static LocalisedString HintSystemComingSoonHeading {
		get {
			return new LocalisedString("{Hint System Coming Soon Heading}");
		}
	}
	
	public static LocalisedString HintSystemComingSoonMessage {
		get {
			return new LocalisedString("{Hint System Coming Soon Message}");
		}
	}

	public static LocalisedString LiveTileTitle {
		get {
			return new LocalisedString("}Live Tile Title{");
		}
	}
	
	/// <summary>
	/// The key is read from GameConfiguration on every access, so this text can differ between
	/// configurations without changing this class.
	/// </summary>
	public static LocalisedString StoreCannotConnectHeading {
		get {
			return new LocalisedString(GameConfiguration.GetCannotConnectToStoreHeadingStringKey());
		}
	}

	public static LocalisedString StoreCannotConnectMessage {
		get {
			return new LocalisedString(GameConfiguration.GetCannotConnectToStoreMessageStringKey());
		}
	}
}
