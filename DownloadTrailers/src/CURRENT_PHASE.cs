/*
 * Declares the three CURRENT_PHASE values, numbered 0 to 2 in the order listed.
 */
namespace DownloadTrailers {
    public enum CURRENT_PHASE { CHECK_PAGE, CHECK_MOVIE, DOWNLOAD_MOVIE};
}
