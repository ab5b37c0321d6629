// Stand-in for the app store behind the game's StoreKit plug-in. It sells the products the start
// lists, each with a formatted price and a currency code. It is a billing service: a purchase
// answers unpaid (cancelled); only a test's own call (AnswerPaid, MarkRefunded) makes it answer
// paid or mark a purchase refunded.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppStore
{
	static readonly Dictionary<string, string[]> catalogue = new Dictionary<string, string[]>();
	static readonly HashSet<string> refunded = new HashSet<string>();
	static bool answersPaid;

	public static bool canMakePayments = true;

	public static void AddProduct(string productId, string formattedPrice, string currencyCode)
	{
		catalogue[productId] = new[] { formattedPrice, currencyCode };
	}

	public static bool Sells(string productId)
	{
		return catalogue.ContainsKey(productId);
	}

	public static string GetFormattedPrice(string productId)
	{
		return Sells(productId) ? catalogue[productId][0] : null;
	}

	public static string GetCurrencyCode(string productId)
	{
		return Sells(productId) ? catalogue[productId][1] : null;
	}

	/// <summary>
	/// Answers whether the product was paid for; unpaid unless a test asked otherwise.
	/// </summary>
	public static void Purchase(string productId, Action<string, bool> answer)
	{
		bool paid = answersPaid && Sells(productId);
		Debug.Log("AppStore answers " + (paid ? "paid" : "unpaid (cancelled)") + " for " + productId);
		if (paid) {
			refunded.Remove(productId);
		}
		answer(productId, paid);
	}

	public static bool IsCancelledOrRefunded(string productId)
	{
		return refunded.Contains(productId);
	}

	/// <summary>
	/// For tests only.
	/// </summary>
	public static void AnswerPaid(bool paid)
	{
		answersPaid = paid;
	}

	/// <summary>
	/// For tests only.
	/// </summary>
	public static void MarkRefunded(string productId)
	{
		refunded.Add(productId);
	}

	public static void Reset()
	{
		catalogue.Clear();
		refunded.Clear();
		answersPaid = false;
		canMakePayments = true;
	}
}
