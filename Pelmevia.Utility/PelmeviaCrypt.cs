/*
 * Scrambles and restores strings by rotating the low 8 bits of each character until it lands on
 * another character from a fixed allowed set of letters, digits, space and listed punctuation.
 * Encrypt rotates left and Decrypt rotates right. Every value strictly between an original and its
 * scrambled form on the rotation cycle is outside the set, so Decrypt stops exactly at the
 * original. Characters outside the set pass through unchanged.
 */
using System;

namespace Pelmevia.Utility
{
	public class PelmeviaCrypt
	{		
		static bool IsCharValid( char c )
		{
			if ( c >= 'a' && c <= 'z' )
				return true;

			if ( c >= 'A' && c <= 'Z' )
				return true;

			if ( c >= '0' && c <= '9' )
				return true;

			if ( c == ' ' )
				return true;

			if ( "`~!@#$%^&*()_+-=[]{}|<>?:;.,".IndexOf( c ) > 0 )
				return true;
			return false;
		
		}
		/// <summary>
		/// An 8-bit rotation that moves bit 7 into bit 0. Allowed characters are all below 0x80, so
		/// the first shift stays within one byte.
		/// </summary>
		static char RotateCharBitsLeft( char ch )
		{
			char localChar = ch;
			int nCharVal = (int)localChar;
			int nFirstBit = nCharVal & 0x0080;

			nCharVal = nCharVal << 1;

			if (nFirstBit > 0)
			{
				nCharVal = nCharVal | 0x0001;
				nCharVal = nCharVal & 0x00FF;
			}
			localChar = (char)nCharVal;					 
			return localChar;
		}

		static char RotateCharBitsRight( char ch )
		{
			char localChar = ch;
			int nCharVal = (int)localChar;
			int nLastBit = nCharVal & 0x0001;

			nCharVal = nCharVal >> 1;

			if (nLastBit > 0)
				nCharVal = nCharVal | 0x0080;

			localChar = (char)nCharVal;					 
			
			return localChar;
		}

		public static string Encrypt( string strValue )
		{			
			System.Text.StringBuilder abString = new System.Text.StringBuilder( strValue );

			if ( strValue != null )
			{
				for ( int index = 0; index < strValue.Length; index ++ )
				{
					if ( IsCharValid( abString[ index ] ) )
					{
						abString[ index ] = RotateCharBitsLeft( abString[ index ] );
						// Eight rotations restore the original, which is valid, so this loop ends.
						// For example, 'a' (0x61) passes through 0xC2, 0x85, 0x0B and 0x16, then
						// stops at ',' (0x2C).
						while ( IsCharValid( abString[ index ] ) == false )
							abString[ index ] = RotateCharBitsLeft( abString[ index ] );
					}
				}
			}
			return abString.ToString();
		}

		public static string Decrypt( string strValue )
		{
			System.Text.StringBuilder abString = new System.Text.StringBuilder( strValue );

			if ( strValue != null )
			{
				for ( int index = 0; index < strValue.Length; index ++ )
				{
					if ( IsCharValid( strValue[ index ] ) )
					{
						abString[ index ] = RotateCharBitsRight( strValue[ index ] );
						// Walking back from ',' (0x2C) passes through 0x16, 0x0B, 0x85 and 0xC2,
						// then stops at 'a' (0x61), the first allowed value going backwards.
						while ( IsCharValid( abString[ index ] ) == false )
							abString[ index ] = RotateCharBitsRight( abString[ index ] );
					}
				}
			}
			return abString.ToString();
		}
	}
}
