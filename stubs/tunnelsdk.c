/*
 * Stand-in for the native tunnel SDK (TunnelSDK) and, in-process, for the tunnel control server
 * it talks to. Local work is done for real: the log file, the machine's interfaces, WireGuard
 * configuration files and X25519 key pairs. The server answers from the accounts file
 * <workdir>/tunnel-server.txt; the WireGuard device and its service are not driven, their state is
 * kept and every request is logged.
 *
 * Accounts file, one account a line, '#' starts a comment:
 *   user password ctrlAppId tunnelAppId cliAddress vmId=gateway [vmId=gateway ...]
 *
 * Build: gcc -shared -fPIC -o libTunnelSDK.so tunnelsdk.c -lsodium -lpthread
 */
#include <dirent.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <netinet/in.h>
#include <netpacket/packet.h>
#include <arpa/inet.h>
#include <pthread.h>
#include <sodium.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef struct {
    char UUID[64];
    char Name[128];
    char Description[256];
    int IfIndex;
    char IpAddr[32];
    char NetMask[32];
    char MacAddr[32];
} NetCard;

typedef struct {
    char Path[260];
} FilePath;

typedef struct {
    const char *Name;
    const char *Address;
    int ListenPort;
    const char *PrivateKey;
    const char *CliPubKey;
    const char *AllowNet;
} WgSvrConfig;

typedef struct {
    const char *Name;
    const char *Address;
    const char *PrivateKey;
    const char *SvrPubKey;
    const char *AllowNet;
    const char *ServerURL;
} WgCliConfig;

typedef struct {
    unsigned int vmId;
    char scgGateWay[64];
} VirtualMathineConfig;

typedef struct {
    char scgCtrlAppId[64];
    char scgTunnelAppId[64];
    char cliPrivateKey[64];
    char cliPublicKey[64];
    char cliAddress[64];
    int tolVM;
    VirtualMathineConfig *pVMConfig;
} UserClientConfig;

typedef void (*HeartCallBack)(const char *msg, unsigned int tm);

static pthread_mutex_t log_lock = PTHREAD_MUTEX_INITIALIZER;
static FILE *log_file;
static char work_dir[1024] = ".";
static char server_url[256];
static char wireguard_path[1024];
static char logged_user[128];
static UserClientConfig user_config;
static int tunnel_vm = -1;
static char tunnel_net[64];
static int remote_running, local_running;
static pthread_t heart_thread;
static volatile int heart_running;
static HeartCallBack heart_callback;

static void sdk_log(const char *fmt, ...)
{
    va_list ap;
    char stamp[32];
    time_t now = time(NULL);
    pthread_mutex_lock(&log_lock);
    if (log_file) {
        strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
        fprintf(log_file, "%s ", stamp);
        va_start(ap, fmt);
        vfprintf(log_file, fmt, ap);
        va_end(ap);
        fputc('\n', log_file);
        fflush(log_file);
    }
    pthread_mutex_unlock(&log_lock);
}

static void copy_str(char *dst, size_t size, const char *src)
{
    snprintf(dst, size, "%s", src ? src : "");
}

int InitTunnelSDKLog(const char *file, int level)
{
    char path[1024];
    copy_str(path, sizeof path, file);
    for (char *p = path; *p; p++)
        if (*p == '\\')
            *p = '/';
    pthread_mutex_lock(&log_lock);
    if (log_file)
        fclose(log_file);
    log_file = fopen(path, "a");
    pthread_mutex_unlock(&log_lock);
    if (!log_file)
        return -1;
    sdk_log("InitTunnelSDKLog file=%s level=%d", path, level);
    return 0;
}

int TunnelSDKInitEnv(const char *workDir, const char *serverUrl, int isServer)
{
    copy_str(work_dir, sizeof work_dir, workDir);
    copy_str(server_url, sizeof server_url, serverUrl);
    sdk_log("TunnelSDKInitEnv workdir=%s server=%s mode=%s", work_dir, server_url, isServer ? "server" : "client");
    return 0;
}

int GetAllNICInfo(NetCard **cards, int *count)
{
    struct ifaddrs *list, *ifa, *link;
    int n = 0;
    *cards = NULL;
    *count = 0;
    if (getifaddrs(&list) != 0) {
        sdk_log("GetAllNICInfo failed");
        return -1;
    }
    for (ifa = list; ifa; ifa = ifa->ifa_next)
        if (ifa->ifa_addr && ifa->ifa_addr->sa_family == AF_INET)
            n++;
    *cards = calloc(n ? n : 1, sizeof(NetCard));
    for (ifa = list; ifa; ifa = ifa->ifa_next) {
        NetCard *card;
        unsigned char mac[6] = {0};
        if (!ifa->ifa_addr || ifa->ifa_addr->sa_family != AF_INET)
            continue;
        card = &(*cards)[(*count)++];
        for (link = list; link; link = link->ifa_next)
            if (link->ifa_addr && link->ifa_addr->sa_family == AF_PACKET && strcmp(link->ifa_name, ifa->ifa_name) == 0)
                memcpy(mac, ((struct sockaddr_ll *)link->ifa_addr)->sll_addr, 6);
        copy_str(card->Name, sizeof card->Name, ifa->ifa_name);
        snprintf(card->Description, sizeof card->Description, "%s%s", ifa->ifa_name,
                 (ifa->ifa_flags & IFF_LOOPBACK) ? " (loopback)" : "");
        card->IfIndex = (int)if_nametoindex(ifa->ifa_name);
        inet_ntop(AF_INET, &((struct sockaddr_in *)ifa->ifa_addr)->sin_addr, card->IpAddr, sizeof card->IpAddr);
        if (ifa->ifa_netmask)
            inet_ntop(AF_INET, &((struct sockaddr_in *)ifa->ifa_netmask)->sin_addr, card->NetMask, sizeof card->NetMask);
        snprintf(card->MacAddr, sizeof card->MacAddr, "%02X-%02X-%02X-%02X-%02X-%02X",
                 mac[0], mac[1], mac[2], mac[3], mac[4], mac[5]);
        snprintf(card->UUID, sizeof card->UUID, "%08X-0000-0000-0000-%02X%02X%02X%02X%02X%02X",
                 card->IfIndex, mac[0], mac[1], mac[2], mac[3], mac[4], mac[5]);
    }
    freeifaddrs(list);
    sdk_log("GetAllNICInfo count=%d", *count);
    return 0;
}

int SetWireguardPath(const char *path)
{
    copy_str(wireguard_path, sizeof wireguard_path, path);
    sdk_log("SetWireguardPath path=%s", wireguard_path);
    return 0;
}

int GetUserConfigFiles(const char *user, FilePath **files, int *count)
{
    char dir[1200];
    struct dirent *entry;
    DIR *d;
    int n = 0;
    *files = NULL;
    *count = 0;
    snprintf(dir, sizeof dir, "%s/%s", work_dir, user ? user : "");
    d = opendir(dir);
    if (d) {
        while ((entry = readdir(d)) != NULL) {
            size_t len = strlen(entry->d_name);
            if (len <= 5 || strcmp(entry->d_name + len - 5, ".conf") != 0)
                continue;
            *files = realloc(*files, (n + 1) * sizeof(FilePath));
            snprintf((*files)[n++].Path, sizeof(FilePath), "%s/%s", dir, entry->d_name);
        }
        closedir(d);
    }
    *count = n;
    sdk_log("GetUserConfigFiles user=%s count=%d", user ? user : "", n);
    return 0;
}

int GenerateWireguardKeyPairs(char *privateKey, int privateKeySize, char *publicKey, int publicKeySize)
{
    unsigned char sk[crypto_scalarmult_curve25519_SCALARBYTES], pk[crypto_scalarmult_curve25519_BYTES];
    size_t need = sodium_base64_ENCODED_LEN(sizeof sk, sodium_base64_VARIANT_ORIGINAL);
    if (sodium_init() < 0 || privateKeySize < (int)need || publicKeySize < (int)need) {
        sdk_log("GenerateWireguardKeyPairs failed: buffers of %d and %d, %d needed", privateKeySize, publicKeySize, (int)need);
        return -1;
    }
    randombytes_buf(sk, sizeof sk);
    sk[0] &= 248;
    sk[31] = (sk[31] & 127) | 64;
    crypto_scalarmult_curve25519_base(pk, sk);
    sodium_bin2base64(privateKey, privateKeySize, sk, sizeof sk, sodium_base64_VARIANT_ORIGINAL);
    sodium_bin2base64(publicKey, publicKeySize, pk, sizeof pk, sodium_base64_VARIANT_ORIGINAL);
    sodium_memzero(sk, sizeof sk);
    sdk_log("GenerateWireguardKeyPairs public=%s", publicKey);
    return 0;
}

/* A failed login ends the session of whoever was logged in, and so does a new login. */
int GetUserClientConfigure(const char *user, const char *password, UserClientConfig **config)
{
    char path[1200], line[1024];
    FILE *f;
    *config = NULL;
    logged_user[0] = '\0';
    tunnel_vm = -1;
    snprintf(path, sizeof path, "%s/tunnel-server.txt", work_dir);
    f = fopen(path, "r");
    while (f && fgets(line, sizeof line, f)) {
        char *save, *tok, *fields[5];
        int i;
        if (strchr(line, '#'))
            *strchr(line, '#') = '\0';
        for (i = 0, tok = strtok_r(line, " \t\r\n", &save); i < 5 && tok; i++, tok = strtok_r(NULL, " \t\r\n", &save))
            fields[i] = tok;
        if (i < 5 || strcmp(fields[0], user ? user : "") != 0 || strcmp(fields[1], password ? password : "") != 0)
            continue;
        free(user_config.pVMConfig);
        memset(&user_config, 0, sizeof user_config);
        copy_str(user_config.scgCtrlAppId, sizeof user_config.scgCtrlAppId, fields[2]);
        copy_str(user_config.scgTunnelAppId, sizeof user_config.scgTunnelAppId, fields[3]);
        copy_str(user_config.cliAddress, sizeof user_config.cliAddress, fields[4]);
        for (; tok; tok = strtok_r(NULL, " \t\r\n", &save)) {
            char *eq = strchr(tok, '=');
            VirtualMathineConfig *vm;
            if (!eq)
                continue;
            user_config.pVMConfig = realloc(user_config.pVMConfig, (user_config.tolVM + 1) * sizeof *vm);
            vm = &user_config.pVMConfig[user_config.tolVM++];
            vm->vmId = (unsigned int)strtoul(tok, NULL, 10);
            copy_str(vm->scgGateWay, sizeof vm->scgGateWay, eq + 1);
        }
        fclose(f);
        if (GenerateWireguardKeyPairs(user_config.cliPrivateKey, sizeof user_config.cliPrivateKey,
                                      user_config.cliPublicKey, sizeof user_config.cliPublicKey) != 0)
            return -1;
        copy_str(logged_user, sizeof logged_user, user);
        *config = &user_config;
        sdk_log("GetUserClientConfigure user=%s machines=%d server=%s", logged_user, user_config.tolVM, server_url);
        return 0;
    }
    if (f)
        fclose(f);
    sdk_log("GetUserClientConfigure user=%s refused", user ? user : "");
    return -1;
}

int RemoteCtrlSvrCfgUserTunnel(int vmId, const char *net)
{
    int i;
    for (i = 0; logged_user[0] && i < user_config.tolVM; i++) {
        if (user_config.pVMConfig[i].vmId == (unsigned int)vmId) {
            tunnel_vm = vmId;
            copy_str(tunnel_net, sizeof tunnel_net, net);
            sdk_log("RemoteCtrlSvrCfgUserTunnel user=%s vmId=%d net=%s", logged_user, vmId, tunnel_net);
            return 0;
        }
    }
    sdk_log("RemoteCtrlSvrCfgUserTunnel vmId=%d net=%s refused", vmId, net ? net : "");
    return -1;
}

int RemoteWireGuardControl(int start)
{
    if (start && tunnel_vm < 0) {
        sdk_log("RemoteWireGuardControl start refused: no tunnel configured");
        return -1;
    }
    remote_running = start;
    sdk_log("RemoteWireGuardControl %s vmId=%d net=%s", start ? "start" : "stop", tunnel_vm, tunnel_net);
    return 0;
}

int LocalWireGuardControl(int start, int flag)
{
    if (start ? !remote_running : !local_running) {
        sdk_log("LocalWireGuardControl %s refused: %s side not running", start ? "start" : "stop", start ? "remote" : "local");
        return -1;
    }
    local_running = start;
    sdk_log("LocalWireGuardControl %s flag=%d wireguard=%s", start ? "start" : "stop", flag, wireguard_path);
    return 0;
}

static void *heart_loop(void *arg)
{
    int tick;
    (void)arg;
    while (heart_running) {
        heart_callback("heartbeat ok, time: ", (unsigned int)time(NULL));
        for (tick = 0; tick < 10 && heart_running; tick++)
            usleep(100000);
    }
    return NULL;
}

int RemoteHeartControl(int start, HeartCallBack callback)
{
    if (start ? (heart_running || !callback) : !heart_running) {
        sdk_log("RemoteHeartControl %s refused", start ? "start" : "stop");
        return -1;
    }
    if (start) {
        heart_callback = callback;
        heart_running = 1;
        pthread_create(&heart_thread, NULL, heart_loop, NULL);
    } else {
        heart_running = 0;
        pthread_join(heart_thread, NULL);
    }
    sdk_log("RemoteHeartControl %s", start ? "start" : "stop");
    return 0;
}

static int write_config(const char *name, const char *text)
{
    char path[1200];
    FILE *f;
    snprintf(path, sizeof path, "%s/%s.conf", work_dir, name ? name : "");
    f = fopen(path, "w");
    if (!f) {
        sdk_log("write %s failed", path);
        return -1;
    }
    fputs(text, f);
    fclose(f);
    sdk_log("wrote %s", path);
    return 0;
}

int WireGuardCreateClientConfig(const WgCliConfig *cfg)
{
    char text[4096];
    snprintf(text, sizeof text,
             "[Interface]\nPrivateKey = %s\nAddress = %s\n\n[Peer]\nPublicKey = %s\nAllowedIPs = %s\nEndpoint = %s\n",
             cfg->PrivateKey, cfg->Address, cfg->SvrPubKey, cfg->AllowNet, cfg->ServerURL);
    return write_config(cfg->Name, text);
}

int WireGuardCreateServerConfig(const WgSvrConfig *cfg)
{
    char text[4096];
    snprintf(text, sizeof text,
             "[Interface]\nAddress = %s\nListenPort = %d\nPrivateKey = %s\n\n[Peer]\nPublicKey = %s\nAllowedIPs = %s\n",
             cfg->Address, cfg->ListenPort, cfg->PrivateKey, cfg->CliPubKey, cfg->AllowNet);
    return write_config(cfg->Name, text);
}

int WireGuardInstallServerService(int install)
{
    sdk_log("WireGuardInstallServerService %s", install ? "install" : "uninstall");
    return 0;
}
