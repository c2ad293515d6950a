/*
 * Groups five integer length constants as compile-time values in the network namespace.
 */
namespace Demo.Common.Network
{
		class CommonMessageLength
		{
				public const int nameLength = 20;
				public const int descLength = 30;
				public const int pokersLength = 20;
				public const int friendNameLength = 64;
				public const int messageLength = 100;
		}
}
