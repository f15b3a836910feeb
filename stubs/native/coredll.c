/* Stand-in for coredll.dll's NKDbgPrintfW, Windows CE's kernel debug print, built as libcoredll.so
 * beside DorroLio.exe. The callers import it without a CharSet, so Mono hands over the message as a
 * UTF-8 char*; it is written to stderr. */
#include <stdio.h>

void NKDbgPrintfW(const char *message)
{
	fputs(message, stderr);
}
