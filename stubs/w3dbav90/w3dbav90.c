/* Stands in for the database engine's distributed-tuning interface (native w3dbav90.dll): the calls that
 * 050's PervasiveDTISession and 072's LicenseChecker make. There is no engine here (the SQL goes to
 * PostgreSQL through the Pervasive.Data.SqlClient stand-in), so:
 *  - the engine's database directory (database name -> data path) is a plain text file, one
 *    "NAME<TAB>DATAPATH<TAB>DICTIONARYPATH" line per database, at $PSQL_DBNAMES or else
 *    $HOME/.config/Pervasive/dbnames.cfg; PvCreateDatabase adds a line (names match without regard to
 *    case, as in the engine), PvGetDbNamesData/PvGetDbName/PvGetDbDataPath read it;
 *  - the product list names the engine with no licence, PvAddLicense and PvDeleteLicense always refuse:
 *    every engine licence check fails.
 * Status codes are the engine's (0 ok, 7003 buffer too small, 7004 failure, 7011 unknown name, 7012
 * duplicate name). Built by gcc into libw3dbav90.so, which Mono finds for DllImport("w3dbav90.dll"). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define P_OK 0
#define P_E_NULL_PTR 7002
#define P_E_BUFFER_TOO_SMALL 7003
#define P_E_FAIL 7004
#define P_E_ACCESS_RIGHT 7011
#define P_E_DUPLICATE_NAME 7012

#define MAX_DB 512
#define LINE 2048

static char names[MAX_DB][LINE];
static int name_count;

static const char *directory_file(char *buf, size_t size)
{
    const char *env = getenv("PSQL_DBNAMES");
    if (env && *env)
        return env;
    snprintf(buf, size, "%s/.config/Pervasive/dbnames.cfg", getenv("HOME") ? getenv("HOME") : ".");
    return buf;
}

/* Reads the directory; on a match of name (if given) copies the data path into path. Returns the count. */
static int read_directory(const char *name, char *path, size_t path_size, int *found)
{
    char file[LINE], line[LINE * 3];
    FILE *f = fopen(directory_file(file, sizeof file), "r");
    int count = 0;
    if (found) *found = 0;
    if (!f) return 0;
    while (fgets(line, sizeof line, f))
    {
        char *tab, *data, *end;
        line[strcspn(line, "\r\n")] = '\0';
        if (!*line) continue;
        tab = strchr(line, '\t');
        data = tab ? tab + 1 : line + strlen(line);
        if (tab) *tab = '\0';
        end = strchr(data, '\t');
        if (end) *end = '\0';
        if (count < MAX_DB)
            snprintf(names[count], LINE, "%s", line);
        count++;
        if (name && found && !*found && strcasecmp(line, name) == 0)
        {
            *found = 1;
            if (path) snprintf(path, path_size, "%s", data);
        }
    }
    fclose(f);
    return count;
}

static short copy_out(const char *value, char *buffer, unsigned int *length)
{
    size_t n = strlen(value);
    if (!length || !buffer) return P_E_NULL_PTR;
    if (n + 1 > *length)
    {
        *length = (unsigned int)(n + 1);
        return P_E_BUFFER_TOO_SMALL;
    }
    memcpy(buffer, value, n + 1);
    *length = (unsigned int)(n + 1);
    return P_OK;
}

short PvStart(unsigned int reserved) { (void)reserved; return P_OK; }

short PvStop(unsigned int *reserved) { (void)reserved; return P_OK; }

short PvConnectServer(const char *server, const char *user, const char *password, int *handle)
{
    (void)server; (void)user; (void)password;
    if (!handle) return P_E_NULL_PTR;
    *handle = 1;
    return P_OK;
}

short PvDisconnect(int handle) { (void)handle; return P_OK; }

short PvCreateDatabase(int handle, const char *dbName, const char *dictPath, const char *dataPath, unsigned int flags)
{
    char file[LINE], dir[LINE];
    const char *name;
    char *slash;
    int found;
    FILE *f;
    (void)handle; (void)flags;
    if (!dbName || !*dbName) return P_E_NULL_PTR;
    read_directory(dbName, NULL, 0, &found);
    if (found) return P_E_DUPLICATE_NAME;
    name = directory_file(file, sizeof file);
    snprintf(dir, sizeof dir, "%s", name);
    for (slash = strchr(dir + 1, '/'); slash; slash = strchr(slash + 1, '/'))
    {
        *slash = '\0';
        mkdir(dir, 0755);
        *slash = '/';
    }
    f = fopen(name, "a");
    if (!f) return P_E_FAIL;
    /* Without a data path the data files lie with the dictionary, as in the engine. */
    if (!dataPath || !*dataPath) dataPath = dictPath ? dictPath : "";
    fprintf(f, "%s\t%s\t%s\n", dbName, dataPath, dictPath ? dictPath : "");
    fclose(f);
    return P_OK;
}

short PvGetDbDataPath(int handle, const char *dbn, unsigned int *bufLength, char *buffer)
{
    char path[LINE];
    int found;
    (void)handle;
    if (!dbn) return P_E_NULL_PTR;
    read_directory(dbn, path, sizeof path, &found);
    if (!found) return P_E_ACCESS_RIGHT;
    return copy_out(path, buffer, bufLength);
}

short PvGetDbNamesData(int handle, unsigned int *count)
{
    (void)handle;
    if (!count) return P_E_NULL_PTR;
    name_count = read_directory(NULL, NULL, 0, NULL);
    if (name_count > MAX_DB) name_count = MAX_DB;
    *count = (unsigned int)name_count;
    return P_OK;
}

short PvGetDbName(int handle, unsigned int sequence, unsigned int *bufLength, char *dbName)
{
    (void)handle;
    if (sequence < 1 || (int)sequence > name_count) return P_E_FAIL;
    return copy_out(names[sequence - 1], dbName, bufLength);
}

short PvFreeDbNamesData(int handle) { (void)handle; name_count = 0; return P_OK; }

short PvGetProductsInfo(int handle, char *productInfo, unsigned int *bufLength)
{
    (void)handle;
    return copy_out("<products><product><name>Database engine stand-in</name><licenses></licenses></product></products>",
                    productInfo, bufLength);
}

short PvAddLicense(int handle, const char *license) { (void)handle; (void)license; return P_E_FAIL; }

short PvDeleteLicense(int handle, const char *license) { (void)handle; (void)license; return P_E_FAIL; }
