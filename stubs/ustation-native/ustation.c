/* Stand-in for the CAD host's native core: the function 003 imports from the host library directly. */
int ustnmdl_isMainThread(void)
{
    return 1;
}
