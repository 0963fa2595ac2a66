/*
 * Draws uniformly distributed integers in a half-open range from a cryptographic random source,
 * four bytes per draw.
 */
namespace CALRIBEX.LANVARO.Security{using System;
using System.Security.Cryptography;

public class RandomGenerator {
 private readonly RNGCryptoServiceProvider csp;
 public RandomGenerator () {
  csp = new RNGCryptoServiceProvider ();
 }
 public int Next (int minValue, int maxExclusiveValue) {
  if (minValue >= maxExclusiveValue) throw new ArgumentOutOfRangeException ("minValue must be lower than maxExclusiveValue");
  long diff = (long)maxExclusiveValue - minValue;
  // Rejection sampling avoids modulo bias: for Next(100000, 999999) diff is 899999 and upperBound
  // is 4294795228, so draws at or above that are retried.
  long upperBound = uint.MaxValue / diff * diff;
  uint ui;
  do {
   ui = GetRandomUInt ();
  } while (ui >= upperBound);
  return (int)(minValue + (ui % diff));
 }
 private uint GetRandomUInt () {
  var randomBytes = GenerateRandomBytes (sizeof(uint));
  return BitConverter.ToUInt32 (randomBytes, 0);
 }
 private byte[] GenerateRandomBytes (int bytesNumber) {
  byte[] buffer = new byte[bytesNumber];
  csp.GetBytes (buffer);
  return buffer;
 }
}
}
