/* Stand-in for Windows' user32.dll (the desktop, which these machines lack): it holds only the
   call the program makes, prints what it was handed instead of changing a wallpaper, and succeeds. */
#include <stdio.h>

int SystemParametersInfo(int uAction, int uParam, const char *lpvParam, int fuWinIni)
{
    (void)uParam;
    printf("user32: SystemParametersInfo action %d, picture %s, flags %d\n", uAction, lpvParam, fuWinIni);
    fflush(stdout);
    return 1;
}
